/*
 * Gives the nested Msg union type its hash codes and its text and debugger views. Each instance
 * carries an integer Tag that picks its case, and GetHashCode(IEqualityComparer) switches on that
 * tag to combine the case's field values into one int. Cases with no data hash to their tag
 * number. Cases with data start from the tag and fold in each field with the same shift-and-add
 * step. The parameterless GetHashCode goes through the comparer overload with F#'s
 * GenericEqualityComparer, and NoOp and IsNoOp expose the data-free case whose tag is 80.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Da;

public static partial class Program
{
    public partial class Msg : IEquatable<Msg>, IStructuralEquatable
    {
        /// <summary>
        /// Hidden from the debugger's variable view, so inspecting a Msg does not list this static
        /// accessor as if it were data.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static Msg NoOp
        {
            // The value 80 in this mapping is the same tag that IsNoOp tests and that the hash
            // switch lists among the data-free cases, so the three must stay in step if the case
            // is renumbered.
            [CompilationMapping(SourceConstructFlags.UnionCase, 80)]
            [DebuggerNonUserCode]
            get => _unique_NoOp;
        }

        /// <summary>
        /// This tests only the tag number, with no type test, so it stays correct only while 80
        /// belongs to NoOp alone and no other case reuses that number.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsNoOp => Tag == 80;

        /// <summary>
        /// The tag is the sole key the hash switch below dispatches on, and each case block
        /// downcasts this to the matching subclass on the strength of it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public int Tag => _tag;

        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            // Uses F# printf structured formatting with a flagged %A specifier. It differs from
            // ToString only in the format string and its type arguments, and it is meant for
            // debugger display.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Msg, string>>(new PrintfFormat<FSharpFunc<Msg, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            // Formats the whole message, case name and fields, through F# %A formatting, so the
            // output follows the union's structure rather than any hand-written text.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Msg, string>>(new PrintfFormat<FSharpFunc<Msg, string>, Unit, string, string, Msg>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Mixes the case tag with the case's fields. The comparer is passed down to fields that
        /// accept one, so nested structural values hash the same way the caller asked. Any two
        /// messages that compare equal must produce the same number here, so a field added to a
        /// case must be folded in below.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            // When the test fails the method falls through to the final return of 0.
            if (this is not null)
            {
                // Starts at 0 but is overwritten with the tag in every case that has fields, so
                // the tag always seeds the mix.
                var num = 0;
                // Case blocks with fields return from inside the switch. Only the data-free tags
                // leave it by break.
                switch (Tag)
                {
                    // All these tags carry no fields, so they break out and the method returns the
                    // tag itself; NoOp, for example, hashes to 80.
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 19:
                    case 20:
                    case 22:
                    case 23:
                    case 25:
                    case 26:
                    case 36:
                    case 37:
                    case 38:
                    case 39:
                    case 40:
                    case 42:
                    case 43:
                    case 53:
                    case 55:
                    case 56:
                    case 57:
                    case 58:
                    case 59:
                    case 60:
                    case 68:
                    case 69:
                    case 74:
                    case 75:
                    case 76:
                    case 77:
                    case 80:
                        break;
                    case 4:
                        {
                            var datasetManagement = (DatasetManagement)this;
                            num = 4;
                            // Each step is num = -1640531527 + fieldHash + (num << 6) + (num >>
                            // 2). With num = 4, (4 << 6) = 256 and (4 >> 2) = 1, so the result is
                            // fieldHash + 257 - 1640531527, which is fieldHash - 1640531270.
                            num = -1640531527 + (datasetManagement.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 5:
                        {
                            var newVersionDetected = (NewVersionDetected)this;
                            num = 5;
                            // This field is hashed with the parameterless GetHashCode rather than
                            // the comparer, and a null value counts as 0 so the call cannot throw.
                            num = -1640531527 + ((newVersionDetected.item == null ? 0 : newVersionDetected.item.GetHashCode()) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 6:
                        {
                            var goToVersionsWebpage = (GoToVersionsWebpage)this;
                            num = 6;
                            // A bool counts as 1 or 0. Here the sum is written without the inner
                            // parentheses, but integer addition gives the same value either way.
                            num = -1640531527 + (goToVersionsWebpage._highlightCurrentVersion ? 1 : 0) + ((num << 6) + (num >> 2));
                            return num;
                        }
                    case 7:
                        {
                            var goToUrl = (GoToUrl)this;
                            num = 7;
                            num = -1640531527 + ((goToUrl._url == null ? 0 : goToUrl._url.GetHashCode()) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 8:
                        {
                            var datasetInitialized = (DatasetInitialized)this;
                            num = 8;
                            // Five fields are folded from item5 down to item1, and each step uses
                            // the num from the previous one. Swapping two steps changes the
                            // resulting number, though equal messages would still agree.
                            num = -1640531527 + (datasetInitialized.item5.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            // FSharp.Core generic hashing takes the comparer and the value as an
                            // object, so it can handle values whose type offers no comparer-aware
                            // GetHashCode of its own.
                            num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, datasetInitialized.item4) + ((num << 6) + (num >> 2)));
                            num = -1640531527 + ((datasetInitialized.item3 == null ? 0 : datasetInitialized.item3.GetHashCode()) + ((num << 6) + (num >> 2)));
                            num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, datasetInitialized.item2) + ((num << 6) + (num >> 2)));
                            // Once num is large after earlier steps, num << 6 can overflow. In
                            // C#'s default unchecked context it wraps, and num >> 2 keeps the sign
                            // of a negative num.
                            num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, datasetInitialized.item1) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 9:
                        {
                            var cancelDatasetProcessing = (CancelDatasetProcessing)this;
                            num = 9;
                            num = -1640531527 + (cancelDatasetProcessing.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 10:
                        {
                            var selectTimelineNode = (SelectTimelineNode)this;
                            num = 10;
                            num = -1640531527 + (selectTimelineNode.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 11:
                        {
                            var selectActivity = (SelectActivity)this;
                            num = 11;
                            // The generic helper is used again, with the comparer passed through
                            // to the single field.
                            num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, selectActivity.item) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 12:
                        {
                            var findActivity = (FindActivity)this;
                            num = 12;
                            num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, findActivity.item) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 13:
                        {
                            var selectScreen = (SelectScreen)this;
                            num = 13;
                            num = -1640531527 + (selectScreen.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 14:
                        {
                            var goToReportSection = (GoToReportSection)this;
                            num = 14;
                            // An int field is added as it is. With _sectionId = 3, num = 14 gives
                            // 896 + 3 = 899, so the hash is -1640531527 + 3 + 899 = -1640530625.
                            num = -1640531527 + (goToReportSection._sectionId + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 15:
                        {
                            var setProjectFinishChartSeriesMode = (SetProjectFinishChartSeriesMode)this;
                            num = 15;
                            // The enum field is cast to int, so its underlying number is what
                            // enters the mix.
                            num = -1640531527 + ((int)setProjectFinishChartSeriesMode.item + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 16:
                        {
                            var setProjectFinishChartXAxisMode = (SetProjectFinishChartXAxisMode)this;
                            num = 16;
                            num = -1640531527 + ((int)setProjectFinishChartXAxisMode.item + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 17:
                        {
                            var setProjectRemDurChartSeriesMode = (SetProjectRemDurChartSeriesMode)this;
                            num = 17;
                            num = -1640531527 + ((int)setProjectRemDurChartSeriesMode.item + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 18:
                        {
                            var setProjectRemDurChartXAxisMode = (SetProjectRemDurChartXAxisMode)this;
                            num = 18;
                            num = -1640531527 + ((int)setProjectRemDurChartXAxisMode.item + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 21:
                        {
                            var onReportExportComplete = (OnReportExportComplete)this;
                            num = 21;
                            num = -1640531527 + (onReportExportComplete.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 24:
                        {
                            var ganttSelectRow = (GanttSelectRow)this;
                            num = 24;
                            num = -1640531527 + (ganttSelectRow.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 27:
                        {
                            var ganttChangeSelectedActivitySubView = (GanttChangeSelectedActivitySubView)this;
                            num = 27;
                            num = -1640531527 + ((int)ganttChangeSelectedActivitySubView.item + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 28:
                        {
                            var setGanttLock = (SetGanttLock)this;
                            num = 28;
                            // A bool of true with tag 28 gives -1640531527 + 1 + 1792 + 7 =
                            // -1640529727. A bool of false gives one less.
                            num = -1640531527 + (setGanttLock.item ? 1 : 0) + ((num << 6) + (num >> 2));
                            return num;
                        }
                    case 29:
                        {
                            var setGanttSortField = (SetGanttSortField)this;
                            num = 29;
                            num = -1640531527 + (setGanttSortField.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 30:
                        {
                            var setGanttSortFieldIsAscending = (SetGanttSortFieldIsAscending)this;
                            num = 30;
                            num = -1640531527 + (setGanttSortFieldIsAscending.item ? 1 : 0) + ((num << 6) + (num >> 2));
                            return num;
                        }
                    case 31:
                        {
                            var setGanttIsGroupedByWbs = (SetGanttIsGroupedByWbs)this;
                            num = 31;
                            num = -1640531527 + (setGanttIsGroupedByWbs.item ? 1 : 0) + ((num << 6) + (num >> 2));
                            return num;
                        }
                    case 32:
                        {
                            var setGanttIsFilteringEnabled = (SetGanttIsFilteringEnabled)this;
                            num = 32;
                            num = -1640531527 + (setGanttIsFilteringEnabled.item ? 1 : 0) + ((num << 6) + (num >> 2));
                            return num;
                        }
                    case 33:
                        {
                            var setGanttMustAllFiltersMatch = (SetGanttMustAllFiltersMatch)this;
                            num = 33;
                            num = -1640531527 + (setGanttMustAllFiltersMatch.item ? 1 : 0) + ((num << 6) + (num >> 2));
                            return num;
                        }
                    case 34:
                        {
                            var setGanttFilterIsActive = (SetGanttFilterIsActive)this;
                            num = 34;
                            // The second field is folded first and the first field last, the same
                            // reverse order the five-field case uses.
                            num = -1640531527 + (setGanttFilterIsActive.item2 ? 1 : 0) + ((num << 6) + (num >> 2));
                            num = -1640531527 + (setGanttFilterIsActive.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 35:
                        {
                            var setGanttShowExceptionLines = (SetGanttShowExceptionLines)this;
                            num = 35;
                            num = -1640531527 + (setGanttShowExceptionLines.item ? 1 : 0) + ((num << 6) + (num >> 2));
                            return num;
                        }
                    case 41:
                        {
                            var onGanttExportComplete = (OnGanttExportComplete)this;
                            num = 41;
                            num = -1640531527 + (onGanttExportComplete.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 44:
                        {
                            var setLabelsMode = (SetLabelsMode)this;
                            num = 44;
                            num = -1640531527 + (setLabelsMode.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 45:
                        {
                            var setColorsMode = (SetColorsMode)this;
                            num = 45;
                            num = -1640531527 + (setColorsMode.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 46:
                        {
                            var setIsLegendPaneExpanded = (SetIsLegendPaneExpanded)this;
                            num = 46;
                            num = -1640531527 + (setIsLegendPaneExpanded.item ? 1 : 0) + ((num << 6) + (num >> 2));
                            return num;
                        }
                    case 47:
                        {
                            var setPartitionScheme = (SetPartitionScheme)this;
                            num = 47;
                            num = -1640531527 + (setPartitionScheme.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 48:
                        {
                            var setShowDelayAnnotations = (SetShowDelayAnnotations)this;
                            num = 48;
                            num = -1640531527 + (setShowDelayAnnotations.item ? 1 : 0) + ((num << 6) + (num >> 2));
                            return num;
                        }
                    case 49:
                        {
                            var setNodeExpansion = (SetNodeExpansion)this;
                            num = 49;
                            num = -1640531527 + (setNodeExpansion.item2 ? 1 : 0) + ((num << 6) + (num >> 2));
                            // The first field is added directly as an int after the bool has been
                            // mixed in.
                            num = -1640531527 + (setNodeExpansion.item1 + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 50:
                        {
                            var setIsFindActive = (SetIsFindActive)this;
                            num = 50;
                            // Both fields of this case are bools, so each step adds only 1 or 0 on
                            // top of the shifted num.
                            num = -1640531527 + (setIsFindActive._openSearchAutomatically ? 1 : 0) + ((num << 6) + (num >> 2));
                            num = -1640531527 + (setIsFindActive._isActive ? 1 : 0) + ((num << 6) + (num >> 2));
                            return num;
                        }
                    case 51:
                        {
                            var setActivityToFind = (SetActivityToFind)this;
                            num = 51;
                            num = -1640531527 + (setActivityToFind._focusOnActivity ? 1 : 0) + ((num << 6) + (num >> 2));
                            // This line folds in item1 after _focusOnActivity, with the sum
                            // written without inner parentheses. The value is the same.
                            num = -1640531527 + setActivityToFind.item1.GetHashCode(comp) + ((num << 6) + (num >> 2));
                            return num;
                        }
                    case 52:
                        {
                            var setTargetActivityView = (SetTargetActivityView)this;
                            num = 52;
                            num = -1640531527 + (setTargetActivityView.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 54:
                        {
                            var editNearCritical = (EditNearCritical)this;
                            num = 54;
                            num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, editNearCritical.item) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 61:
                        {
                            var updatePanes = (UpdatePanes)this;
                            num = 61;
                            // Three fields are mixed here. _state and item1 take the comparer,
                            // while _setting is null-guarded and hashed without it.
                            num = -1640531527 + (updatePanes._state.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            num = -1640531527 + ((updatePanes._setting == null ? 0 : updatePanes._setting.GetHashCode()) + ((num << 6) + (num >> 2)));
                            num = -1640531527 + (updatePanes.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 62:
                        {
                            var updateGanttColumns = (UpdateGanttColumns)this;
                            num = 62;
                            // The single field of this case goes through the generic helper, which
                            // receives the comparer.
                            num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, updateGanttColumns.item) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 63:
                        {
                            var reanalysisCompletedAfterTargetChanged = (ReanalysisCompletedAfterTargetChanged)this;
                            num = 63;
                            num = -1640531527 + (reanalysisCompletedAfterTargetChanged.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 64:
                        {
                            var reanalysisCompletedAfterNearCriticalEdit = (ReanalysisCompletedAfterNearCriticalEdit)this;
                            num = 64;
                            num = -1640531527 + (reanalysisCompletedAfterNearCriticalEdit.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 65:
                        {
                            var reanalysisCompletedAfterAnalysisSettingsUpdated = (ReanalysisCompletedAfterAnalysisSettingsUpdated)this;
                            num = 65;
                            num = -1640531527 + (reanalysisCompletedAfterAnalysisSettingsUpdated.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 66:
                        {
                            var selectNetworkNode = (SelectNetworkNode)this;
                            num = 66;
                            // The int item2 is added directly before item1 is hashed with the
                            // comparer.
                            num = -1640531527 + (selectNetworkNode.item2 + ((num << 6) + (num >> 2)));
                            num = -1640531527 + (selectNetworkNode.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 67:
                        {
                            var setAnnotationPages = (SetAnnotationPages)this;
                            num = 67;
                            num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, setAnnotationPages.item) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 70:
                        {
                            var goToNetworkActivity = (GoToNetworkActivity)this;
                            num = 70;
                            num = -1640531527 + (goToNetworkActivity.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 71:
                        {
                            var goToGanttActivity = (GoToGanttActivity)this;
                            num = 71;
                            // Both fields of this case accept the comparer and are folded last
                            // field first.
                            num = -1640531527 + (goToGanttActivity._focusBehvaior.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            num = -1640531527 + (goToGanttActivity.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 72:
                        {
                            var changeRevisionSortKey = (ChangeRevisionSortKey)this;
                            num = 72;
                            num = -1640531527 + (changeRevisionSortKey.item3.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            // _keyNumber is an int and is added unchanged between the two
                            // comparer-hashed fields.
                            num = -1640531527 + (changeRevisionSortKey._keyNumber + ((num << 6) + (num >> 2)));
                            num = -1640531527 + (changeRevisionSortKey.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 73:
                        {
                            var changeRevisionSortKeyDirection = (ChangeRevisionSortKeyDirection)this;
                            num = 73;
                            // This case has the same three-field shape as the one above. Because
                            // the seed tag is 73 instead of 72, identical field values still give
                            // different hashes for the two cases.
                            num = -1640531527 + (changeRevisionSortKeyDirection.item3.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            num = -1640531527 + (changeRevisionSortKeyDirection._keyNumber + ((num << 6) + (num >> 2)));
                            num = -1640531527 + (changeRevisionSortKeyDirection.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 78:
                        {
                            var errorOccurred = (ErrorOccurred)this;
                            num = 78;
                            // The error payload is hashed through the generic helper. The comparer
                            // is passed along with the value.
                            num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, errorOccurred.item) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 79:
                        {
                            var compoundMsg = (CompoundMsg)this;
                            num = 79;
                            // The payload of this case goes through the same generic helper, so
                            // structure nested inside it is hashed with the same comparer.
                            num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, compoundMsg.item) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                }

                // Only data-free tags reach this line, and their hash is simply the tag, so two
                // NoOp values always hash alike.
                return _tag;
            }

            // Reached only when the null test above fails. It gives 0 without reading Tag or any
            // field.
            return 0;
        }

        public sealed override int GetHashCode()
        {
            // Uses F#'s generic equality comparer, so a Msg placed in a dictionary or hash set
            // hashes the same way as when F# structural hashing calls the overload above.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
    }
}
