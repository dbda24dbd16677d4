/*
 * Gives the Msg union value-based equality through the IStructuralEquatable-style Equals
 * overloads, where the caller supplies the comparer used for nested values. The object overload
 * accepts only Msg instances and hands them to the typed overload. The typed overload first
 * rejects pairs whose case tags differ, then switches on the tag and compares that case's fields
 * in declaration order, stopping at the first mismatch. Fields are compared in one of four ways:
 * == for simple values, string.Equals for text, the field type's own comparer-taking Equals for
 * nested structured values, or comp.Equals for boxed values, arrays, sequences and exceptions.
 * Tags with no branch compare equal as soon as their tags match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text.Json;
using Controls;
using Da;
using Da.Shared;
using Da.Views;
using Elmish.WPF;
using FSharp.Control;
using static Da.Gantt;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Da
{
  public static partial class Program
  {
    public partial class Msg : IEquatable<Msg>, IStructuralEquatable
    {
      /// <summary>
      /// Two messages are equal only when they have the same case tag and every field of that case
      /// matches. Nested structured fields receive comp, so the comparer passed in here reaches
      /// every level of the comparison. The result is false as soon as one check fails, so later
      /// fields are read only when the earlier ones matched.
      /// </summary>
      public bool Equals(Msg obj, System.Collections.IEqualityComparer comp) {
        // When this branch fails, the final else returns true only if obj is also null.
        if (this != null) {
          // A non-null receiver never equals a null argument. The else branch below returns false
          // without reading any tag.
          if (obj != null) {
            // The raw _tag fields are compared, while the switch below reads the Tag property.
            // Both must identify the same case for the casts inside each branch to succeed.
            int i1 = _tag;
            int i2 = obj._tag;
            // Equal tags guarantee that both objects are the same subclass, so every cast below
            // succeeds. For example, a SetGanttLock compared with a SetGanttSortField stops here
            // and returns false through the else branch.
            if (i1 == i2) {
              // Each case number matches exactly one subclass cast inside its block. The numbering
              // has gaps (for example 19, 20, 22, 23), and those tags fall through to default.
              switch (Tag) {
              case 4:
                {
                  DatasetManagement _dm1 = (DatasetManagement)this;
                  DatasetManagement _dm2 = (DatasetManagement)obj;
                  Da.DatasetManagement.Msg dm1 = _dm1.item;
                  Da.DatasetManagement.Msg dm2 = _dm2.item;
                  // The nested dataset-management message carries its own structural Equals, and
                  // the same comparer is forwarded to it.
                  return dm1.Equals(dm2, comp);
                }
              case 5:
                {
                  NewVersionDetected _newVersionDetected1 = (NewVersionDetected)this;
                  NewVersionDetected _newVersionDetected2 = (NewVersionDetected)obj;
                  string nvd1 = _newVersionDetected1.item;
                  string nvd2 = _newVersionDetected2.item;
                  // The static string.Equals is ordinal and null-tolerant. Two null payloads are
                  // equal, and one null payload against a non-null one is unequal, with no
                  // exception either way.
                  return string.Equals(nvd1, nvd2);
                }
              case 6:
                {
                  GoToVersionsWebpage _goToVersionsWebpage1 = (GoToVersionsWebpage)this;
                  GoToVersionsWebpage _goToVersionsWebpage2 = (GoToVersionsWebpage)obj;
                  bool v1 = _goToVersionsWebpage1._highlightCurrentVersion;
                  bool v2 = _goToVersionsWebpage2._highlightCurrentVersion;
                  // Only the single flag is compared, so two GoToVersionsWebpage messages with the
                  // same flag are interchangeable.
                  return v1 == v2;
                }
              case 7:
                {
                  GoToUrl _goToUrl1 = (GoToUrl)this;
                  GoToUrl _goToUrl2 = (GoToUrl)obj;
                  string u1 = _goToUrl1._url;
                  string u2 = _goToUrl2._url;
                  // The same ordinal, null-tolerant string comparison applies to the URL: "a" and
                  // "A" differ, and two null URLs are equal.
                  return string.Equals(u1, u2);
                }
              case 8:
                {
                  DatasetInitialized _datasetInitialized1 = (DatasetInitialized)this;
                  DatasetInitialized _datasetInitialized2 = (DatasetInitialized)obj;
                  TimeSpan loadWorkbookTime1 = _datasetInitialized1.item1;
                  TimeSpan loadWorkbookTime2 = _datasetInitialized2.item1;
                  // The five fields are checked in declaration order. TimeSpan and Guid are boxed
                  // to go through comp. For example, two messages with the same Guid but load
                  // times of 2s and 3s return false here without the Guid ever being read.
                  if (comp.Equals(loadWorkbookTime1, loadWorkbookTime2)) {
                    Guid id1 = _datasetInitialized1.item2;
                    Guid id2 = _datasetInitialized2.item2;
                    // The identifier is reached only when the load times matched, and it goes
                    // through comp in the same way.
                    if (comp.Equals(id1, id2)) {
                      string scheduleFileName1 = _datasetInitialized1.item3;
                      string scheduleFileName2 = _datasetInitialized2.item3;
                      // The file name is compared ordinally, not through comp, so the comparer has
                      // no effect on this field.
                      if (string.Equals(scheduleFileName1, scheduleFileName2)) {
                        DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache1 = _datasetInitialized1.item4;
                        DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache2 = _datasetInitialized2.item4;
                        // The cache object is compared through comp.Equals, so whether this is
                        // reference or structural equality depends on the comparer supplied.
                        if (comp.Equals(inputsOutputsCache1, inputsOutputsCache2)) {
                          DelayCalculation.PartitionedDataset data1 = _datasetInitialized1.item5;
                          DelayCalculation.PartitionedDataset data2 = _datasetInitialized2.item5;
                          // The partitioned dataset is compared last, and only when all four
                          // earlier fields matched. Its own structural Equals receives the
                          // comparer.
                          return data1.Equals(data2, comp);
                        }
                        else
                        {
                          // The remaining else branches return false for the first field that
                          // differed at each level of the chain.
                          return false;
                        }
                      }
                      else {
                        return false;
                      }
                    }
                    else {
                      return false;
                    }
                  }
                  else {
                    return false;
                  }
                }
              case 9:
                {
                  CancelDatasetProcessing _cancelDatasetProcessing1 = (CancelDatasetProcessing)this;
                  CancelDatasetProcessing _cancelDatasetProcessing2 = (CancelDatasetProcessing)obj;
                  RestorationStep item1 = _cancelDatasetProcessing1.item;
                  RestorationStep item2 = _cancelDatasetProcessing2.item;
                  // The restoration step is compared with its own structural Equals, using the
                  // caller's comparer.
                  return item1.Equals(item2, comp);
                }
              case 10:
                {
                  SelectTimelineNode _selectTimelineNode1 = (SelectTimelineNode)this;
                  SelectTimelineNode _selectTimelineNode2 = (SelectTimelineNode)obj;
                  FSharpValueOption<ValueTuple<FSharpValueOption<int>,bool,int,SuperListBoxSelectionOffsetMode>> item1 = _selectTimelineNode1.item;
                  FSharpValueOption<ValueTuple<FSharpValueOption<int>,bool,int,SuperListBoxSelectionOffsetMode>> item2 = _selectTimelineNode2.item;
                  // Here both the outer value option and the inner tuple must match. A ValueNone
                  // on one side and a ValueSome on the other are unequal. Two ValueSome values are
                  // equal only when all four tuple components match.
                  return item1.Equals(item2, comp);
                }
              case 11:
                {
                  SelectActivity _selectActivity1 = (SelectActivity)this;
                  SelectActivity _selectActivity2 = (SelectActivity)obj;
                  SelectActivityArgs al1 = _selectActivity1.item;
                  SelectActivityArgs al2 = _selectActivity2.item;
                  // The argument record is boxed into comp.Equals, so the comparer decides how the
                  // two argument values are matched.
                  return comp.Equals(al1, al2);
                }
              case 12:
                {
                  FindActivity _findActivity1 = (FindActivity)this;
                  FindActivity _findActivity2 = (FindActivity)obj;
                  FindActivityArgs al1 = _findActivity1.item;
                  FindActivityArgs al2 = _findActivity2.item;
                  // The find arguments are compared in the same way as the selection arguments
                  // above, through comp.
                  return comp.Equals(al1, al2);
                }
              case 13:
                {
                  SelectScreen _selectScreen1 = (SelectScreen)this;
                  SelectScreen _selectScreen2 = (SelectScreen)obj;
                  Screen item1 = _selectScreen1.item;
                  Screen item2 = _selectScreen2.item;
                  // Screen values are compared with their own structural Equals, using the
                  // caller's comparer.
                  return item1.Equals(item2, comp);
                }
              case 14:
                {
                  GoToReportSection _goToReportSection1 = (GoToReportSection)this;
                  GoToReportSection _goToReportSection2 = (GoToReportSection)obj;
                  int sectionId1 = _goToReportSection1._sectionId;
                  int sectionId2 = _goToReportSection2._sectionId;
                  // Section identifiers compare as plain integers. For example, GoToReportSection
                  // 5 against GoToReportSection 5 is true, and against 6 is false.
                  return sectionId1 == sectionId2;
                }
              case 15:
                {
                  SetProjectFinishChartSeriesMode _setProjectFinishChartSeriesMode1 = (SetProjectFinishChartSeriesMode)this;
                  SetProjectFinishChartSeriesMode _setProjectFinishChartSeriesMode2 = (SetProjectFinishChartSeriesMode)obj;
                  // This case and the following chart-mode cases compare their single payload with
                  // ==. The comparer plays no part in them.
                  return _setProjectFinishChartSeriesMode1.item == _setProjectFinishChartSeriesMode2.item;
                }
              case 16:
                {
                  SetProjectFinishChartXAxisMode _setProjectFinishChartXAxisMode1 = (SetProjectFinishChartXAxisMode)this;
                  SetProjectFinishChartXAxisMode _setProjectFinishChartXAxisMode2 = (SetProjectFinishChartXAxisMode)obj;
                  return _setProjectFinishChartXAxisMode1.item == _setProjectFinishChartXAxisMode2.item;
                }
              case 17:
                {
                  SetProjectRemDurChartSeriesMode _setProjectRemDurChartSeriesMode1 = (SetProjectRemDurChartSeriesMode)this;
                  SetProjectRemDurChartSeriesMode _setProjectRemDurChartSeriesMode2 = (SetProjectRemDurChartSeriesMode)obj;
                  return _setProjectRemDurChartSeriesMode1.item == _setProjectRemDurChartSeriesMode2.item;
                }
              case 18:
                {
                  SetProjectRemDurChartXAxisMode _setProjectRemDurChartXAxisMode1 = (SetProjectRemDurChartXAxisMode)this;
                  SetProjectRemDurChartXAxisMode _setProjectRemDurChartXAxisMode2 = (SetProjectRemDurChartXAxisMode)obj;
                  return _setProjectRemDurChartXAxisMode1.item == _setProjectRemDurChartXAxisMode2.item;
                }
              // Tags 19 and 20 have no branch, so they reach default and compare equal whenever
              // their tags match.
              case 21:
                {
                  OnReportExportComplete _onReportExportComplete1 = (OnReportExportComplete)this;
                  OnReportExportComplete _onReportExportComplete2 = (OnReportExportComplete)obj;
                  Types.Cancellable<FSharpValueOption<Report.Core.ExportError>> item1 = _onReportExportComplete1.item;
                  Types.Cancellable<FSharpValueOption<Report.Core.ExportError>> item2 = _onReportExportComplete2.item;
                  // The cancellable export result is compared with its own structural Equals. The
                  // optional error inside it therefore takes part in the comparison.
                  return item1.Equals(item2, comp);
                }
              case 24:
                {
                  GanttSelectRow _ganttSelectRow1 = (GanttSelectRow)this;
                  GanttSelectRow _ganttSelectRow2 = (GanttSelectRow)obj;
                  FSharpValueOption<int> item1 = _ganttSelectRow1.item;
                  FSharpValueOption<int> item2 = _ganttSelectRow2.item;
                  // A ValueNone row equals only another ValueNone. Two ValueSome rows are equal
                  // only when they hold the same integer.
                  return item1.Equals(item2, comp);
                }
              case 27:
                {
                  GanttChangeSelectedActivitySubView _ganttChangeSelectedActivitySubView1 = (GanttChangeSelectedActivitySubView)this;
                  GanttChangeSelectedActivitySubView _ganttChangeSelectedActivitySubView2 = (GanttChangeSelectedActivitySubView)obj;
                  // The sub-view payload is compared with ==, outside the comparer.
                  return _ganttChangeSelectedActivitySubView1.item == _ganttChangeSelectedActivitySubView2.item;
                }
              case 28:
                {
                  SetGanttLock _setGanttLock1 = (SetGanttLock)this;
                  SetGanttLock _setGanttLock2 = (SetGanttLock)obj;
                  return _setGanttLock1.item == _setGanttLock2.item;
                }
              // The sort field value is compared with its own structural Equals, using comp.
              case 29:
                {
                  SetGanttSortField _setGanttSortField1 = (SetGanttSortField)this;
                  SetGanttSortField _setGanttSortField2 = (SetGanttSortField)obj;
                  ActivitySortField item1 = _setGanttSortField1.item;
                  ActivitySortField item2 = _setGanttSortField2.item;
                  return item1.Equals(item2, comp);
                }
              // From here through tag 33, each single-value Gantt setting is compared with ==.
              case 30:
                {
                  SetGanttSortFieldIsAscending _setGanttSortFieldIsAscending1 = (SetGanttSortFieldIsAscending)this;
                  SetGanttSortFieldIsAscending _setGanttSortFieldIsAscending2 = (SetGanttSortFieldIsAscending)obj;
                  return _setGanttSortFieldIsAscending1.item == _setGanttSortFieldIsAscending2.item;
                }
              case 31:
                {
                  SetGanttIsGroupedByWbs _setGanttIsGroupedByWbs1 = (SetGanttIsGroupedByWbs)this;
                  SetGanttIsGroupedByWbs _setGanttIsGroupedByWbs2 = (SetGanttIsGroupedByWbs)obj;
                  return _setGanttIsGroupedByWbs1.item == _setGanttIsGroupedByWbs2.item;
                }
              case 32:
                {
                  SetGanttIsFilteringEnabled _setGanttIsFilteringEnabled1 = (SetGanttIsFilteringEnabled)this;
                  SetGanttIsFilteringEnabled _setGanttIsFilteringEnabled2 = (SetGanttIsFilteringEnabled)obj;
                  return _setGanttIsFilteringEnabled1.item == _setGanttIsFilteringEnabled2.item;
                }
              case 33:
                {
                  SetGanttMustAllFiltersMatch _setGanttMustAllFiltersMatch1 = (SetGanttMustAllFiltersMatch)this;
                  SetGanttMustAllFiltersMatch _setGanttMustAllFiltersMatch2 = (SetGanttMustAllFiltersMatch)obj;
                  return _setGanttMustAllFiltersMatch1.item == _setGanttMustAllFiltersMatch2.item;
                }
              case 34:
                {
                  SetGanttFilterIsActive _setGanttFilterIsActive1 = (SetGanttFilterIsActive)this;
                  // The filter is compared first, and the active flag is checked only when the
                  // filters match.
                  SetGanttFilterIsActive _setGanttFilterIsActive2 = (SetGanttFilterIsActive)obj;
                  BuiltInActivityFilter item11 = _setGanttFilterIsActive1.item1;
                  BuiltInActivityFilter item21 = _setGanttFilterIsActive2.item1;
                  if (item11.Equals(item21, comp)) {
                    // Both the filter and the flag must agree. The same filter switched on in one
                    // message and off in the other gives false.
                    return _setGanttFilterIsActive1.item2 == _setGanttFilterIsActive2.item2;
                  }
                  else {
                    return false;
                  }
                }
              case 35:
                {
                  SetGanttShowExceptionLines _setGanttShowExceptionLines1 = (SetGanttShowExceptionLines)this;
                  SetGanttShowExceptionLines _setGanttShowExceptionLines2 = (SetGanttShowExceptionLines)obj;
                  return _setGanttShowExceptionLines1.item == _setGanttShowExceptionLines2.item;
                }
              // Tags 36 to 40 have no branch and compare equal once their tags match.
              case 41:
                {
                  OnGanttExportComplete ged1 = (OnGanttExportComplete)this;
                  OnGanttExportComplete ged2 = (OnGanttExportComplete)obj;
                  Types.Cancellable<FSharpValueOption<Gantt.ExportError>> ex1 = ged1.item;
                  Types.Cancellable<FSharpValueOption<Gantt.ExportError>> ex2 = ged2.item;
                  // This mirrors tag 21, but the nested value option carries the Gantt export
                  // error type.
                  return ex1.Equals(ex2, comp);
                }
              case 44:
                {
                  SetLabelsMode _setLabelsMode1 = (SetLabelsMode)this;
                  SetLabelsMode _setLabelsMode2 = (SetLabelsMode)obj;
                  LabelsMode item1 = _setLabelsMode1.item;
                  LabelsMode item2 = _setLabelsMode2.item;
                  // The labels mode is compared with its own structural Equals, using comp.
                  return item1.Equals(item2, comp);
                }
              case 45:
                {
                  SetColorsMode _setColorsMode1 = (SetColorsMode)this;
                  SetColorsMode _setColorsMode2 = (SetColorsMode)obj;
                  ColorsMode item1 = _setColorsMode1.item;
                  ColorsMode item2 = _setColorsMode2.item;
                  // The colors mode is handled in the same way as the labels mode.
                  return item1.Equals(item2, comp);
                }
              case 46:
                {
                  SetIsLegendPaneExpanded _setIsLegendPaneExpanded1 = (SetIsLegendPaneExpanded)this;
                  SetIsLegendPaneExpanded _setIsLegendPaneExpanded2 = (SetIsLegendPaneExpanded)obj;
                  return _setIsLegendPaneExpanded1.item == _setIsLegendPaneExpanded2.item;
                }
              // The legend pane flag is a single value compared with ==.
              case 47:
                {
                  SetPartitionScheme _setPartitionScheme1 = (SetPartitionScheme)this;
                  SetPartitionScheme _setPartitionScheme2 = (SetPartitionScheme)obj;
                  TimelinePartitionScheme item1 = _setPartitionScheme1.item;
                  TimelinePartitionScheme item2 = _setPartitionScheme2.item;
                  // This call uses the parameterless Equals, so comp does not influence how
                  // partition schemes are compared.
                  return item1.Equals(item2);
                }
              case 48:
                {
                  SetShowDelayAnnotations _setShowDelayAnnotations1 = (SetShowDelayAnnotations)this;
                  SetShowDelayAnnotations _setShowDelayAnnotations2 = (SetShowDelayAnnotations)obj;
                  return _setShowDelayAnnotations1.item == _setShowDelayAnnotations2.item;
                }
              // A node index and a second value are compared in order.
              case 49:
                {
                  SetNodeExpansion _setNodeExpansion1 = (SetNodeExpansion)this;
                  SetNodeExpansion _setNodeExpansion2 = (SetNodeExpansion)obj;
                  int item11 = _setNodeExpansion1.item1;
                  int item21 = _setNodeExpansion2.item1;
                  if (item11 == item21) {
                    // The second value is read only when the indexes match. For example, (3, true)
                    // against (3, false) passes the index check and then returns false here.
                    return _setNodeExpansion1.item2 == _setNodeExpansion2.item2;
                  }
                  else {
                    return false;
                  }
                }
              case 50:
                {
                  SetIsFindActive _setIsFindActive1 = (SetIsFindActive)this;
                  SetIsFindActive _setIsFindActive2 = (SetIsFindActive)obj;
                  bool _isActive1 = _setIsFindActive1._isActive;
                  bool _isActive2 = _setIsFindActive2._isActive;
                  // The search flag is checked first. Both flags must match for the messages to be
                  // equal.
                  if (_isActive1 == _isActive2) {
                    return _setIsFindActive1._openSearchAutomatically == _setIsFindActive2._openSearchAutomatically;
                  }
                  else {
                    return false;
                  }
                }
              case 51:
                {
                  SetActivityToFind _setActivityToFind1 = (SetActivityToFind)this;
                  SetActivityToFind _setActivityToFind2 = (SetActivityToFind)obj;
                  FSharpValueOption<ElementHandle> item11 = _setActivityToFind1.item1;
                  FSharpValueOption<ElementHandle> item21 = _setActivityToFind2.item1;
                  // The optional handle is checked first with the comparer, and the focus flag
                  // only when the handles match. ValueNone against ValueNone passes this step.
                  if (item11.Equals(item21, comp)) {
                    return _setActivityToFind1._focusOnActivity == _setActivityToFind2._focusOnActivity;
                  }
                  else {
                    return false;
                  }
                }
              case 52:
                {
                  SetTargetActivityView _setTargetActivityView1 = (SetTargetActivityView)this;
                  SetTargetActivityView _setTargetActivityView2 = (SetTargetActivityView)obj;
                  ElementHandle item1 = _setTargetActivityView1.item;
                  ElementHandle item2 = _setTargetActivityView2.item;
                  // The target handle is compared directly with its structural Equals, because
                  // this case carries no option wrapper.
                  return item1.Equals(item2, comp);
                }
              case 54:
                {
                  EditNearCritical _editNearCritical1 = (EditNearCritical)this;
                  EditNearCritical _editNearCritical2 = (EditNearCritical)obj;
                  return _editNearCritical1.item == _editNearCritical2.item;
                }
              // Tags 55 to 60 have no branch and compare equal whenever their tags match.
              case 61:
                {
                  UpdatePanes _updatePanes1 = (UpdatePanes)this;
                  UpdatePanes _updatePanes2 = (UpdatePanes)obj;
                  PaneStates item11 = _updatePanes1.item1;
                  PaneStates item21 = _updatePanes2.item1;
                  // Three fields are checked in order: pane states with comp, then the setting
                  // name ordinally, then the pane state value.
                  if (item11.Equals(item21, comp)) {
                    if (string.Equals(_updatePanes1._setting, _updatePanes2._setting)) {
                      ScreenPaneState _state1 = _updatePanes1._state;
                      ScreenPaneState _state2 = _updatePanes2._state;
                      // The parameterless Equals is used here, so the comparer is not consulted
                      // for the last field.
                      return _state1.Equals(_state2);
                    }
                    else {
                      return false;
                    }
                  }
                  else {
                    return false;
                  }
                }
              case 62:
                {
                  UpdateGanttColumns _updateGanttColumns1 = (UpdateGanttColumns)this;
                  UpdateGanttColumns _updateGanttColumns2 = (UpdateGanttColumns)obj;
                  GanttColumn[] item1 = _updateGanttColumns1.item;
                  GanttColumn[] item2 = _updateGanttColumns2.item;
                  // The two arrays are boxed into comp.Equals, so the comparer decides whether
                  // they are matched element by element or by reference.
                  return comp.Equals(item1, item2);
                }
              case 63:
                {
                  ReanalysisCompletedAfterTargetChanged _reanalysisCompletedAfterTargetChanged1 = (ReanalysisCompletedAfterTargetChanged)this;
                  ReanalysisCompletedAfterTargetChanged _reanalysisCompletedAfterTargetChanged2 = (ReanalysisCompletedAfterTargetChanged)obj;
                  DelayCalculation.PartitionedDataset v1 = _reanalysisCompletedAfterTargetChanged1.item;
                  DelayCalculation.PartitionedDataset v2 = _reanalysisCompletedAfterTargetChanged2.item;
                  // Tags 63, 64 and 65 each carry one partitioned dataset and compare it in the
                  // same way. A differing tag has already been rejected above, so equal datasets
                  // under different tags are never equal.
                  return v1.Equals(v2, comp);
                }
              case 64:
                {
                  ReanalysisCompletedAfterNearCriticalEdit _reanalysisCompletedAfterNearCriticalEdit1 = (ReanalysisCompletedAfterNearCriticalEdit)this;
                  ReanalysisCompletedAfterNearCriticalEdit _reanalysisCompletedAfterNearCriticalEdit2 = (ReanalysisCompletedAfterNearCriticalEdit)obj;
                  DelayCalculation.PartitionedDataset v1 = _reanalysisCompletedAfterNearCriticalEdit1.item;
                  DelayCalculation.PartitionedDataset v2 = _reanalysisCompletedAfterNearCriticalEdit2.item;
                  return v1.Equals(v2, comp);
                }
              case 65:
                {
                  ReanalysisCompletedAfterAnalysisSettingsUpdated _reanalysisCompletedAfterAnalysisSettingsUpdated1 = (ReanalysisCompletedAfterAnalysisSettingsUpdated)this;
                  ReanalysisCompletedAfterAnalysisSettingsUpdated _reanalysisCompletedAfterAnalysisSettingsUpdated2 = (ReanalysisCompletedAfterAnalysisSettingsUpdated)obj;
                  DelayCalculation.PartitionedDataset v1 = _reanalysisCompletedAfterAnalysisSettingsUpdated1.item;
                  DelayCalculation.PartitionedDataset v2 = _reanalysisCompletedAfterAnalysisSettingsUpdated2.item;
                  return v1.Equals(v2, comp);
                }
              // The click type is compared first with comp, and the second value with == only when
              // the click types match.
              case 66:
                {
                  SelectNetworkNode _selectNetworkNode1 = (SelectNetworkNode)this;
                  SelectNetworkNode _selectNetworkNode2 = (SelectNetworkNode)obj;
                  NodeClickType item11 = _selectNetworkNode1.item1;
                  NodeClickType item21 = _selectNetworkNode2.item1;
                  if (item11.Equals(item21, comp)) {
                    return _selectNetworkNode1.item2 == _selectNetworkNode2.item2;
                  }
                  else {
                    return false;
                  }
                }
              case 67:
                {
                  SetAnnotationPages _setAnnotationPages1 = (SetAnnotationPages)this;
                  SetAnnotationPages _setAnnotationPages2 = (SetAnnotationPages)obj;
                  AnnotationPage[] item1 = _setAnnotationPages1.item;
                  AnnotationPage[] item2 = _setAnnotationPages2.item;
                  // The annotation page arrays are handed to the comparer, just as the Gantt
                  // column arrays are.
                  return comp.Equals(item1, item2);
                }
              case 70:
                {
                  GoToNetworkActivity _goToNetworkActivity1 = (GoToNetworkActivity)this;
                  GoToNetworkActivity _goToNetworkActivity2 = (GoToNetworkActivity)obj;
                  FSharpValueOption<int> item1 = _goToNetworkActivity1.item;
                  FSharpValueOption<int> item2 = _goToNetworkActivity2.item;
                  return item1.Equals(item2, comp);
                }
              // Tags 68 and 69 have no branch. GoToNetworkActivity compares only its optional
              // index.
              case 71:
                {
                  GoToGanttActivity _goToGanttActivity1 = (GoToGanttActivity)this;
                  GoToGanttActivity _goToGanttActivity2 = (GoToGanttActivity)obj;
                  FSharpValueOption<int> item1 = _goToGanttActivity1.item1;
                  FSharpValueOption<int> item2 = _goToGanttActivity2.item1;
                  // The optional activity index must match before the focus behaviour is compared
                  // with the comparer.
                  if (item1.Equals(item2, comp)) {
                    ActivityFocusBehavior _focusBehvaior1 = _goToGanttActivity1._focusBehvaior;
                    ActivityFocusBehavior _focusBehvaior2 = _goToGanttActivity2._focusBehvaior;
                    return _focusBehvaior1.Equals(_focusBehvaior2, comp);
                  }
                  else {
                    return false;
                  }
                }
              case 72:
                {
                  ChangeRevisionSortKey _changeRevisionSortKey1 = (ChangeRevisionSortKey)this;
                  ChangeRevisionSortKey _changeRevisionSortKey2 = (ChangeRevisionSortKey)obj;
                  SyntheticEventKind item1 = _changeRevisionSortKey1.item1;
                  SyntheticEventKind item2 = _changeRevisionSortKey2.item1;
                  // Three levels must all match: the event kind, then the integer key number, then
                  // the revision key. The first mismatch returns false.
                  if (item1.Equals(item2, comp)) {
                    if (_changeRevisionSortKey1._keyNumber == _changeRevisionSortKey2._keyNumber) {
                      RevisionKey item3 = _changeRevisionSortKey1.item3;
                      RevisionKey item4 = _changeRevisionSortKey2.item3;
                      return item3.Equals(item4, comp);
                    }
                    else {
                      return false;
                    }
                  }
                  else {
                    return false;
                  }
                }
              // This mirrors tag 72, but the last field is the sort direction instead of the key.
              case 73:
                {
                  ChangeRevisionSortKeyDirection _changeRevisionSortKeyDirection1 = (ChangeRevisionSortKeyDirection)this;
                  ChangeRevisionSortKeyDirection _changeRevisionSortKeyDirection2 = (ChangeRevisionSortKeyDirection)obj;
                  SyntheticEventKind item1 = _changeRevisionSortKeyDirection1.item1;
                  SyntheticEventKind item2 = _changeRevisionSortKeyDirection2.item1;
                  if (item1.Equals(item2, comp)) {
                    if (_changeRevisionSortKeyDirection1._keyNumber == _changeRevisionSortKeyDirection2._keyNumber) {
                      RevisionKeyDirection item3 = _changeRevisionSortKeyDirection1.item3;
                      RevisionKeyDirection item4 = _changeRevisionSortKeyDirection2.item3;
                      return item3.Equals(item4, comp);
                    }
                    else {
                      return false;
                    }
                  }
                  else {
                    return false;
                  }
                }
              case 78:
                {
                  ErrorOccurred _errorOccurred1 = (ErrorOccurred)this;
                  ErrorOccurred _errorOccurred2 = (ErrorOccurred)obj;
                  Exception item1 = _errorOccurred1.item;
                  Exception item2 = _errorOccurred2.item;
                  // The outcome depends on comp. Exception does not override object.Equals, so
                  // under a comparer that defers to it, two separately thrown exceptions with the
                  // same message are unequal.
                  return comp.Equals(item1, item2);
                }
              case 79:
                {
                  CompoundMsg _compoundMsg1 = (CompoundMsg)this;
                  CompoundMsg _compoundMsg2 = (CompoundMsg)obj;
                  IEnumerable<Msg> item1 = _compoundMsg1.item;
                  IEnumerable<Msg> item2 = _compoundMsg2.item;
                  // The two sequences are boxed into comp.Equals. The element messages are not
                  // walked here, so matching depends on the comparer supplied.
                  return comp.Equals(item1, item2);
                }
              // Every tag without a branch above reaches this point only when both tags match. If
              // a new case with fields goes without a branch, its messages compare equal whatever
              // their data.
              default:
                return true;
              }
            }
            else {
              // The tags differ, so the messages are different cases.
              return false;
            }
          }
          else {
            return false;
          }
        }
        else {
          // This is reached only when the receiver itself is null, and gives true exactly when the
          // argument is null as well.
          return obj == null;
        }
      }

      /// <summary>
      /// This overload is the entry point for callers holding only an object. It narrows the
      /// argument to Msg and reuses the typed overload with the same comparer.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp) {
        // The as cast yields null both for a null argument and for any object that is not a Msg.
        Msg _msg = obj as Msg;
        if (_msg != null) {
          return Equals(_msg, comp);
        }
        else {
          // A null argument or a non-Msg object is never equal to a message, and no exception is
          // thrown.
          return false;
        }
      }
    }
  }
}
