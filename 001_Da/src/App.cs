/*
 * Adds message cases to Program.Msg for report export completion and cancellation, Gantt row
 * selection, sorting, filtering, grouping and export, display modes, node expansion and find.
 * Cases that carry data are built by New methods, which wrap their arguments in a nested Msg
 * subclass. Cases without data are properties that return one shared instance held in a _unique_
 * field. Each Is property tests for its case by comparing Tag to a fixed integer, running from 21
 * to 50 in declaration order.
 */
namespace Da;

using System;
using Microsoft.FSharp.Core;

public static partial class Program {
  public partial class Msg {
    /// <summary>
    /// The payload nests a value option of Report.Core.ExportError inside Types.Cancellable; this
    /// case only carries that value and does not inspect it.
    /// </summary>
    public static Msg NewOnReportExportComplete(Types.Cancellable<FSharpValueOption<Da.Report.Core.ExportError>> item) =>
      new Msg.OnReportExportComplete(item);


    /// <summary>
    /// Each tag number here must stay equal to the Tag its case reports, or these checks return
    /// false for messages of that case.
    /// </summary>
    public bool IsOnReportExportComplete =>
      Tag == 21;


    /// <summary>
    /// Every read returns the same stored instance, so reading it allocates nothing and two reads
    /// give the same reference.
    /// </summary>
    public static Msg CancelReportExport =>
      _unique_CancelReportExport;


    public bool IsCancelReportExport =>
      Tag == 22;


    public static Msg CloseReportExport =>
      _unique_CloseReportExport;


    public bool IsCloseReportExport =>
      Tag == 23;


    /// <summary>
    /// The argument is a value option of Int32, so this message can carry either a row index or no
    /// row at all.
    /// </summary>
    public static Msg NewGanttSelectRow(FSharpValueOption<Int32> item) =>
      new Msg.GanttSelectRow(item);


    public bool IsGanttSelectRow =>
      Tag == 24;


    public static Msg GanttMoveSelectionDown =>
      _unique_GanttMoveSelectionDown;


    public bool IsGanttMoveSelectionDown =>
      Tag == 25;


    public static Msg GanttMoveSelectionUp =>
      _unique_GanttMoveSelectionUp;


    public bool IsGanttMoveSelectionUp =>
      Tag == 26;


    public static Msg NewGanttChangeSelectedActivitySubView(Shared.SelectedActivityDetailsSubView item) =>
      new Msg.GanttChangeSelectedActivitySubView(item);


    public bool IsGanttChangeSelectedActivitySubView =>
      Tag == 27;


    public static Msg NewSetGanttLock(bool item) =>
      new Msg.SetGanttLock(item);


    public bool IsSetGanttLock =>
      Tag == 28;


    public static Msg NewSetGanttSortField(Da.Shared.ActivitySortField item) =>
      new Msg.SetGanttSortField(item);


    public bool IsSetGanttSortField =>
      Tag == 29;


    public static Msg NewSetGanttSortFieldIsAscending(bool item) =>
      new Msg.SetGanttSortFieldIsAscending(item);


    public bool IsSetGanttSortFieldIsAscending =>
      Tag == 30;


    public static Msg NewSetGanttIsGroupedByWbs(bool item) =>
      new Msg.SetGanttIsGroupedByWbs(item);


    public bool IsSetGanttIsGroupedByWbs =>
      Tag == 31;


    public static Msg NewSetGanttIsFilteringEnabled(bool item) =>
      new Msg.SetGanttIsFilteringEnabled(item);


    public bool IsSetGanttIsFilteringEnabled =>
      Tag == 32;


    public static Msg NewSetGanttMustAllFiltersMatch(bool item) =>
      new Msg.SetGanttMustAllFiltersMatch(item);


    public bool IsSetGanttMustAllFiltersMatch =>
      Tag == 33;


    /// <summary>
    /// Takes two values, the built-in filter and whether it should be active. For example, a filter
    /// paired with true gives a message with Tag 34 that holds both.
    /// </summary>
    public static Msg NewSetGanttFilterIsActive(Gantt.BuiltInActivityFilter item1, bool item2) =>
      new Msg.SetGanttFilterIsActive(item1,item2);


    public bool IsSetGanttFilterIsActive =>
      Tag == 34;


    public static Msg NewSetGanttShowExceptionLines(bool item) =>
      new Msg.SetGanttShowExceptionLines(item);


    public bool IsSetGanttShowExceptionLines =>
      Tag == 35;


    public static Msg UpdateGanttStructure =>
      _unique_UpdateGanttStructure;


    public bool IsUpdateGanttStructure =>
      Tag == 36;


    public static Msg GanttCollapseAll =>
      _unique_GanttCollapseAll;


    public bool IsGanttCollapseAll =>
      Tag == 37;


    public static Msg GanttExpandAll =>
      _unique_GanttExpandAll;


    public bool IsGanttExpandAll =>
      Tag == 38;


    public static Msg LaunchGanttExport =>
      _unique_LaunchGanttExport;


    public bool IsLaunchGanttExport =>
      Tag == 39;


    public static Msg ExportGantt =>
      _unique_ExportGantt;


    public bool IsExportGantt =>
      Tag == 40;


    /// <summary>
    /// Mirrors the report export completion case at Tag 21, but with Gantt.ExportError. The Gantt
    /// cancel (42) and close (43) cases follow it, just as report cancel (22) and close (23) follow
    /// the report case.
    /// </summary>
    public static Msg NewOnGanttExportComplete(Types.Cancellable<FSharpValueOption<Da.Gantt.ExportError>> item) =>
      new Msg.OnGanttExportComplete(item);


    public bool IsOnGanttExportComplete =>
      Tag == 41;


    public static Msg CancelGanttExport =>
      _unique_CancelGanttExport;


    public bool IsCancelGanttExport =>
      Tag == 42;


    public static Msg CloseGanttExport =>
      _unique_CloseGanttExport;


    public bool IsCloseGanttExport =>
      Tag == 43;


    public static Msg NewSetLabelsMode(Shared.LabelsMode item) =>
      new Msg.SetLabelsMode(item);


    public bool IsSetLabelsMode =>
      Tag == 44;


    public static Msg NewSetColorsMode(Shared.ColorsMode item) =>
      new Msg.SetColorsMode(item);


    public bool IsSetColorsMode =>
      Tag == 45;


    public static Msg NewSetIsLegendPaneExpanded(bool item) =>
      new Msg.SetIsLegendPaneExpanded(item);


    public bool IsSetIsLegendPaneExpanded =>
      Tag == 46;


    public static Msg NewSetPartitionScheme(Shared.TimelinePartitionScheme item) =>
      new Msg.SetPartitionScheme(item);


    public bool IsSetPartitionScheme =>
      Tag == 47;


    public static Msg NewSetShowDelayAnnotations(bool item) =>
      new Msg.SetShowDelayAnnotations(item);


    public bool IsSetShowDelayAnnotations =>
      Tag == 48;


    /// <summary>
    /// Carries an int and a bool as two separate values, named here only item1 and item2.
    /// </summary>
    public static Msg NewSetNodeExpansion(int item1, bool item2) =>
      new Msg.SetNodeExpansion(item1,item2);


    public bool IsSetNodeExpansion =>
      Tag == 49;


    /// <summary>
    /// Unlike the other two-value cases, the parameters have names, _isActive and
    /// _openSearchAutomatically, and they are passed on in that order.
    /// </summary>
    public static Msg NewSetIsFindActive(bool _isActive, bool _openSearchAutomatically) =>
      new Msg.SetIsFindActive(_isActive,_openSearchAutomatically);


    /// <summary>
    /// Tag 50 is the highest tag among these cases.
    /// </summary>
    public bool IsSetIsFindActive =>
      Tag == 50;
  }
}
