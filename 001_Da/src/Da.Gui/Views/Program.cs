/*
 * Gives a Gantt screen one small function object for each value it reads or each action it
 * triggers, all built on F# function types. Most take a tuple of the application Model and the
 * current dataset and either read a value from the dataset's ganttView or return a Msg describing
 * the requested change. Setter classes take the new value plus that tuple, ignore the tuple, and
 * wrap the value in a Msg rather than changing state themselves. The exceptions are the two
 * snapshot-export launchers, which write settings onto the shared exportVM object before returning
 * their message. Stateless classes keep one reusable static Instance; IsCurrentSortField holds a
 * dataset and is created on each call.
 */
using Da.Shared;
using Da.Views;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using static Da.Gantt;

namespace Da;

public static partial class Program
{
    /// <summary>
    /// Reads the lock flag from the dataset's ganttView; the Model half of the tuple is not used.
    /// </summary>
    [Serializable]
    internal sealed class GetIsGanttLocked : FSharpFunc<Tuple<Model, Annotations.DatasetModel<GanttViewState>>, bool>
    {
        [DebuggerNonUserCode]
        internal GetIsGanttLocked()
        {
        }

        public override bool Invoke(Tuple<Model, Annotations.DatasetModel<GanttViewState>> tupledArg)
        {
            Annotations.DatasetModel<GanttViewState> dataset = tupledArg.Item2;
            return dataset.ganttView.isLocked;
        }

        /// <summary>
        /// The class holds no state, so one shared instance serves every caller.
        /// </summary>
        internal static readonly GetIsGanttLocked Instance = new GetIsGanttLocked();
    }

    /// <summary>
    /// Two-argument closure: the first argument is the requested lock value and the tuple is
    /// ignored, so the message carries exactly that value rather than a toggle of the current one.
    /// </summary>
    [Serializable]
    internal sealed class SetIsGanttLocked : OptimizedClosures.FSharpFunc<bool, Tuple<Model, Annotations.DatasetModel<GanttViewState>>, Msg>
    {
        [DebuggerNonUserCode]
        internal SetIsGanttLocked()
        {
        }

        public override Msg Invoke(bool isLocked, Tuple<Model, Annotations.DatasetModel<GanttViewState>> _)
        {
            return Msg.NewSetGanttLock(isLocked);
        }

        internal static readonly SetIsGanttLocked Instance = new SetIsGanttLocked();
    }

    /// <summary>
    /// Toggles the lock only when the Gantt screen is active and no modal is open; otherwise it
    /// produces NoOp, so the toggle has no effect on other screens or while a dialog is up.
    /// </summary>
    [Serializable]
    internal sealed class ToggleGanttLock : FSharpFunc<Tuple<Model, Annotations.DatasetModel<GanttViewState>>, Msg>
    {
        [DebuggerNonUserCode]
        internal ToggleGanttLock()
        {
        }

        public override Msg Invoke(Tuple<Model, Annotations.DatasetModel<GanttViewState>> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel<GanttViewState> dataset = tupledArg.Item2;
            // Equals compares the union values by value, so any screen other than Gantt falls
            // through to NoOp.
            if (Equals(model.screen, Screen.Gantt))
            {
                // Example: screen is Gantt, modalDisplay is NoModal and isLocked is false, giving
                // SetGanttLock(true); with any modal showing the result is NoOp even on the Gantt
                // screen.
                if (Equals(model.modalDisplay, ModalDisplay.NoModal))
                {
                    // The new value is the negation of the lock state at the moment of the call,
                    // so two toggles in a row return the view to its starting state.
                    return Msg.NewSetGanttLock(!dataset.ganttView.isLocked);
                }
            }

            return Msg.NoOp;
        }

        internal static readonly ToggleGanttLock Instance = new ToggleGanttLock();
    }

    /// <summary>
    /// Returns the same orderedSortFields array on every call, whatever the input; its order
    /// defines the indices used by GetSortFieldIndex and SetSortFieldIndex, so all three must keep
    /// working from this one array.
    /// </summary>
    [Serializable]
    internal sealed class GetSortFields : FSharpFunc<Tuple<Model, Annotations.DatasetModel<GanttViewState>>, ActivitySortField[]>
    {
        [DebuggerNonUserCode]
        internal GetSortFields()
        {
        }

        public override ActivitySortField[] Invoke(Tuple<Model, Annotations.DatasetModel<GanttViewState>> tupledArg)
        {
            return orderedSortFields;
        }

        internal static readonly GetSortFields Instance = new GetSortFields();
    }

    /// <summary>
    /// Predicate that compares a candidate sort field with the dataset's current sortField; it
    /// keeps the dataset it was built with, so it has no shared Instance and GetSortFieldIndex
    /// builds a new one on each call.
    /// </summary>
    [Serializable]
    internal sealed class IsCurrentSortField : FSharpFunc<ActivitySortField, bool>
    {
        /// <summary>
        /// Dataset whose current sort field the predicate checks.
        /// </summary>
        public Annotations.DatasetModel<GanttViewState> dataset;

        [DebuggerNonUserCode]
        internal IsCurrentSortField(Annotations.DatasetModel<GanttViewState> dataset)
        {
            this.dataset = dataset;
        }

        public override bool Invoke(ActivitySortField mode)
        {
            // The current field is read on every Invoke, so the predicate reflects the dataset as
            // it is when tested, not when it was built.
            ActivitySortField sortField = dataset.ganttView.options.sortField;
            return Equals(mode, sortField);
        }
    }

    [Serializable]
    internal sealed class GetSortFieldIndex : FSharpFunc<Tuple<Model, Annotations.DatasetModel<GanttViewState>>, int>
    {
        [DebuggerNonUserCode]
        internal GetSortFieldIndex()
        {
        }

        public override int Invoke(Tuple<Model, Annotations.DatasetModel<GanttViewState>> tupledArg)
        {
            Annotations.DatasetModel<GanttViewState> dataset = tupledArg.Item2;
            // Array.findIndex returns the position of the first field equal to the current one; if
            // none matches it throws KeyNotFoundException instead of returning -1.
            return ArrayModule.FindIndex(new IsCurrentSortField(dataset), orderedSortFields);
        }

        internal static readonly GetSortFieldIndex Instance = new GetSortFieldIndex();
    }

    /// <summary>
    /// Turns a position in orderedSortFields back into a sort-field message, the reverse of
    /// GetSortFieldIndex.
    /// </summary>
    [Serializable]
    internal sealed class SetSortFieldIndex : OptimizedClosures.FSharpFunc<int, Tuple<Model, Annotations.DatasetModel<GanttViewState>>, Msg>
    {
        [DebuggerNonUserCode]
        internal SetSortFieldIndex()
        {
        }

        public override Msg Invoke(int idx, Tuple<Model, Annotations.DatasetModel<GanttViewState>> _)
        {
            // An index of -1 produces NoOp instead of indexing the array.
            if (idx == -1)
            {
                return Msg.NoOp;
            }
            
            // Only -1 is checked, so idx must otherwise be a valid index into orderedSortFields;
            // for example, idx 2 sends SetGanttSortField(orderedSortFields[2]).
            return Msg.NewSetGanttSortField(orderedSortFields[idx]);
        }

        internal static readonly SetSortFieldIndex Instance = new SetSortFieldIndex();
    }

    /// <summary>
    /// Reads the sort direction from the dataset's ganttView options.
    /// </summary>
    [Serializable]
    internal sealed class GetIsSortAscending : FSharpFunc<Tuple<Model, Annotations.DatasetModel<GanttViewState>>, bool>
    {
        [DebuggerNonUserCode]
        internal GetIsSortAscending()
        {
        }

        public override bool Invoke(Tuple<Model, Annotations.DatasetModel<GanttViewState>> tupledArg)
        {
            Annotations.DatasetModel<GanttViewState> dataset = tupledArg.Item2;
            return dataset.ganttView.options.sortAscending;
        }

        internal static readonly GetIsSortAscending Instance = new GetIsSortAscending();
    }

    /// <summary>
    /// Wraps the requested direction in a message; the tuple argument is ignored.
    /// </summary>
    [Serializable]
    internal sealed class SetIsSortAscending : OptimizedClosures.FSharpFunc<bool, Tuple<Model, Annotations.DatasetModel<GanttViewState>>, Msg>
    {
        [DebuggerNonUserCode]
        internal SetIsSortAscending()
        {
        }

        public override Msg Invoke(bool isAscending, Tuple<Model, Annotations.DatasetModel<GanttViewState>> _)
        {
            return Msg.NewSetGanttSortFieldIsAscending(isAscending);
        }

        internal static readonly SetIsSortAscending Instance = new SetIsSortAscending();
    }

    /// <summary>
    /// Reads whether activities are grouped by WBS from the ganttView options.
    /// </summary>
    [Serializable]
    internal sealed class GetIsGroupedByWbs : FSharpFunc<Tuple<Model, Annotations.DatasetModel<GanttViewState>>, bool>
    {
        [DebuggerNonUserCode]
        internal GetIsGroupedByWbs()
        {
        }

        public override bool Invoke(Tuple<Model, Annotations.DatasetModel<GanttViewState>> tupledArg)
        {
            Annotations.DatasetModel<GanttViewState> dataset = tupledArg.Item2;
            return dataset.ganttView.options.groupByWbs;
        }

        internal static readonly GetIsGroupedByWbs Instance = new GetIsGroupedByWbs();
    }

    /// <summary>
    /// Sends the requested grouping flag as a message and ignores the tuple.
    /// </summary>
    [Serializable]
    internal sealed class SetGanttIsGroupedByWbs : OptimizedClosures.FSharpFunc<bool, Tuple<Model, Annotations.DatasetModel<GanttViewState>>, Msg>
    {
        [DebuggerNonUserCode]
        internal SetGanttIsGroupedByWbs()
        {
        }

        public override Msg Invoke(bool isGrouped, Tuple<Model, Annotations.DatasetModel<GanttViewState>> _)
        {
            return Msg.NewSetGanttIsGroupedByWbs(isGrouped);
        }

        internal static readonly SetGanttIsGroupedByWbs Instance = new SetGanttIsGroupedByWbs();
    }

    /// <summary>
    /// Reads whether filtering is enabled in the ganttView options.
    /// </summary>
    [Serializable]
    internal sealed class GetIsFilteringEnabled : FSharpFunc<Tuple<Model, Annotations.DatasetModel<GanttViewState>>, bool>
    {
        [DebuggerNonUserCode]
        internal GetIsFilteringEnabled()
        {
        }

        public override bool Invoke(Tuple<Model, Annotations.DatasetModel<GanttViewState>> tupledArg)
        {
            Annotations.DatasetModel<GanttViewState> dataset = tupledArg.Item2;
            return dataset.ganttView.options.enableFiltering;
        }

        internal static readonly GetIsFilteringEnabled Instance = new GetIsFilteringEnabled();
    }

    /// <summary>
    /// Sends the requested filtering flag as a message and ignores the tuple.
    /// </summary>
    [Serializable]
    internal sealed class SetGanttIsFilteringEnabled : OptimizedClosures.FSharpFunc<bool, Tuple<Model, Annotations.DatasetModel<GanttViewState>>, Msg>
    {
        [DebuggerNonUserCode]
        internal SetGanttIsFilteringEnabled()
        {
        }

        public override Msg Invoke(bool isEnabled, Tuple<Model, Annotations.DatasetModel<GanttViewState>> _)
        {
            return Msg.NewSetGanttIsFilteringEnabled(isEnabled);
        }

        internal static readonly SetGanttIsFilteringEnabled Instance = new SetGanttIsFilteringEnabled();
    }

    /// <summary>
    /// Reads whether an activity must satisfy all active filters rather than any one of them.
    /// </summary>
    [Serializable]
    internal sealed class GetMustAllFiltersMatch : FSharpFunc<Tuple<Model, Annotations.DatasetModel<GanttViewState>>, bool>
    {
        [DebuggerNonUserCode]
        internal GetMustAllFiltersMatch()
        {
        }

        public override bool Invoke(Tuple<Model, Annotations.DatasetModel<GanttViewState>> tupledArg)
        {
            Annotations.DatasetModel<GanttViewState> dataset = tupledArg.Item2;
            return dataset.ganttView.options.mustMatchAllFilters;
        }

        internal static readonly GetMustAllFiltersMatch Instance = new GetMustAllFiltersMatch();
    }

    /// <summary>
    /// Sends the requested all-must-match flag as a message and ignores the tuple.
    /// </summary>
    [Serializable]
    internal sealed class SetMustAllFiltersMatch : OptimizedClosures.FSharpFunc<bool, Tuple<Model, Annotations.DatasetModel<GanttViewState>>, Msg>
    {
        [DebuggerNonUserCode]
        internal SetMustAllFiltersMatch()
        {
        }

        public override Msg Invoke(bool allMustMatch, Tuple<Model, Annotations.DatasetModel<GanttViewState>> _)
        {
            return Msg.NewSetGanttMustAllFiltersMatch(allMustMatch);
        }

        internal static readonly SetMustAllFiltersMatch Instance = new SetMustAllFiltersMatch();
    }

    /// <summary>
    /// Read-only: HasCustomGroupOrSort is computed by the options object itself, and no matching
    /// setter exists among these closures.
    /// </summary>
    [Serializable]
    internal sealed class GetHasCustomGroupOrSort : FSharpFunc<Tuple<Model, Annotations.DatasetModel<GanttViewState>>, bool>
    {
        [DebuggerNonUserCode]
        internal GetHasCustomGroupOrSort()
        {
        }

        public override bool Invoke(Tuple<Model, Annotations.DatasetModel<GanttViewState>> tupledArg)
        {
            Annotations.DatasetModel<GanttViewState> dataset = tupledArg.Item2;
            return dataset.ganttView.options.HasCustomGroupOrSort;
        }

        internal static readonly GetHasCustomGroupOrSort Instance = new GetHasCustomGroupOrSort();
    }

    /// <summary>
    /// Returns true while an export is running, and otherwise returns true only when the exportVM
    /// reports it cannot export.
    /// </summary>
    [Serializable]
    internal sealed class GetIsExportControlDisabled : FSharpFunc<Tuple<Model, Annotations.DatasetModel<GanttViewState>>, bool>
    {
        [DebuggerNonUserCode]
        internal GetIsExportControlDisabled()
        {
        }

        public override bool Invoke(Tuple<Model, Annotations.DatasetModel<GanttViewState>> tupledArg)
        {
            Annotations.DatasetModel<GanttViewState> dataset = tupledArg.Item2;
            // Checked first, so a running export disables the control even when CanExport is true.
            if (dataset.ganttView.exportVM.IsExporting)
            {
                return true;
            }

            // Example: IsExporting false and CanExport false gives true (disabled); IsExporting
            // false and CanExport true gives false (enabled).
            return !dataset.ganttView.exportVM.CanExport;
        }

        internal static readonly GetIsExportControlDisabled Instance = new GetIsExportControlDisabled();
    }

    /// <summary>
    /// Returns the dataset's live exportVM object, the same one the snapshot launchers below write
    /// to, so any change made through it is seen by them and by the export messages.
    /// </summary>
    [Serializable]
    internal sealed class GetExportVM : FSharpFunc<Tuple<Model, Annotations.DatasetModel<GanttViewState>>, ExportVM>
    {
        [DebuggerNonUserCode]
        internal GetExportVM()
        {
        }

        public override ExportVM Invoke(Tuple<Model, Annotations.DatasetModel<GanttViewState>> tupledArg)
        {
            Annotations.DatasetModel<GanttViewState> dataset = tupledArg.Item2;
            return dataset.ganttView.exportVM;
        }

        internal static readonly GetExportVM Instance = new GetExportVM();
    }

    /// <summary>
    /// Starts an export with whatever mode and flags the exportVM currently holds, unlike the two
    /// snapshot launchers, which overwrite them first.
    /// </summary>
    [Serializable]
    internal sealed class LaunchExport : FSharpFunc<Tuple<Model, Annotations.DatasetModel<GanttViewState>>, Msg>
    {
        [DebuggerNonUserCode]
        internal LaunchExport()
        {
        }

        public override Msg Invoke(Tuple<Model, Annotations.DatasetModel<GanttViewState>> tupledArg)
        {
            return Msg.LaunchGanttExport;
        }

        internal static readonly LaunchExport Instance = new LaunchExport();
    }

    /// <summary>
    /// Sets per-period snapshot export at the half-step point, then asks for the export to start.
    /// </summary>
    [Serializable]
    internal sealed class LaunchHalfStepSnapshotExport : FSharpFunc<Tuple<Model, Annotations.DatasetModel<GanttViewState>>, Msg>
    {
        [DebuggerNonUserCode]
        internal LaunchHalfStepSnapshotExport()
        {
        }

        public override Msg Invoke(Tuple<Model, Annotations.DatasetModel<GanttViewState>> tupledArg)
        {
            Annotations.DatasetModel<GanttViewState> dataset = tupledArg.Item2;
            // The three settings are written to the shared exportVM before the message is
            // returned, so they are already in place whenever LaunchGanttExport is handled.
            dataset.ganttView.exportVM.ExportMode = ExportMode.PerPeriodSnapshots;
            dataset.ganttView.exportVM.ExportStartOfPeriod = false;
            // The half-step and start-of-period flags are set as an opposite pair here and in the
            // start-of-period launcher, so only one of them is true after either call.
            dataset.ganttView.exportVM.ExportHalfStep = true;
            return Msg.LaunchGanttExport;
        }

        internal static readonly LaunchHalfStepSnapshotExport Instance = new LaunchHalfStepSnapshotExport();
    }

    /// <summary>
    /// Same sequence as the half-step launcher with the two flags swapped: start of period true,
    /// half-step false.
    /// </summary>
    [Serializable]
    internal sealed class LaunchStartOfPeriodSnapshotExport : FSharpFunc<Tuple<Model, Annotations.DatasetModel<GanttViewState>>, Msg>
    {
        [DebuggerNonUserCode]
        internal LaunchStartOfPeriodSnapshotExport()
        {
        }

        public override Msg Invoke(Tuple<Model, Annotations.DatasetModel<GanttViewState>> tupledArg)
        {
            Annotations.DatasetModel<GanttViewState> dataset = tupledArg.Item2;
            // Mutates exportVM as a side effect of Invoke, so calling this closure changes export
            // settings even if the returned message is never acted on.
            dataset.ganttView.exportVM.ExportMode = ExportMode.PerPeriodSnapshots;
            dataset.ganttView.exportVM.ExportStartOfPeriod = true;
            dataset.ganttView.exportVM.ExportHalfStep = false;
            return Msg.LaunchGanttExport;
        }

        internal static readonly LaunchStartOfPeriodSnapshotExport Instance = new LaunchStartOfPeriodSnapshotExport();
    }

    /// <summary>
    /// Returns ExportGantt, a different message from LaunchGanttExport used by the launcher
    /// closures; the dataset is not read.
    /// </summary>
    [Serializable]
    internal sealed class Export : FSharpFunc<Tuple<Model, Annotations.DatasetModel<GanttViewState>>, Msg>
    {
        [DebuggerNonUserCode]
        internal Export()
        {
        }

        public override Msg Invoke(Tuple<Model, Annotations.DatasetModel<GanttViewState>> tupledArg)
        {
            return Msg.ExportGantt;
        }

        internal static readonly Export Instance = new Export();
    }

    /// <summary>
    /// Produces the cancel message without reading the model or the dataset.
    /// </summary>
    [Serializable]
    internal sealed class CancelExport : FSharpFunc<Tuple<Model, Annotations.DatasetModel<GanttViewState>>, Msg>
    {
        [DebuggerNonUserCode]
        internal CancelExport()
        {
        }

        public override Msg Invoke(Tuple<Model, Annotations.DatasetModel<GanttViewState>> tupledArg)
        {
            return Msg.CancelGanttExport;
        }

        internal static readonly CancelExport Instance = new CancelExport();
    }

    /// <summary>
    /// Produces the close message without reading the model or the dataset.
    /// </summary>
    [Serializable]
    internal sealed class CloseExport : FSharpFunc<Tuple<Model, Annotations.DatasetModel<GanttViewState>>, Msg>
    {
        [DebuggerNonUserCode]
        internal CloseExport()
        {
        }

        public override Msg Invoke(Tuple<Model, Annotations.DatasetModel<GanttViewState>> tupledArg)
        {
            return Msg.CloseGanttExport;
        }

        internal static readonly CloseExport Instance = new CloseExport();
    }

    /// <summary>
    /// The command comes from the Model's ganttController, the first tuple item, rather than from
    /// the dataset.
    /// </summary>
    [Serializable]
    internal sealed class GetGanttCollapseAllCommand : FSharpFunc<Tuple<Model, Annotations.DatasetModel<GanttViewState>>, CommandManagerCommand>
    {
        [DebuggerNonUserCode]
        internal GetGanttCollapseAllCommand()
        {
        }

        public override CommandManagerCommand Invoke(Tuple<Model, Annotations.DatasetModel<GanttViewState>> tupledArg)
        {
            Annotations.DatasetModel<GanttViewState> dataset = tupledArg.Item2;
            return tupledArg.Item1.ganttController.CollapseAllCommand;
        }

        internal static readonly GetGanttCollapseAllCommand Instance = new GetGanttCollapseAllCommand();
    }

    /// <summary>
    /// Like the collapse command, this is taken from the Model's ganttController, not from the
    /// dataset.
    /// </summary>
    [Serializable]
    internal sealed class GetGanttExpandAllCommand : FSharpFunc<Tuple<Model, Annotations.DatasetModel<GanttViewState>>, CommandManagerCommand>
    {
        [DebuggerNonUserCode]
        internal GetGanttExpandAllCommand()
        {
        }

        public override CommandManagerCommand Invoke(Tuple<Model, Annotations.DatasetModel<GanttViewState>> tupledArg)
        {
            Annotations.DatasetModel<GanttViewState> dataset = tupledArg.Item2;
            return tupledArg.Item1.ganttController.ExpandAllCommand;
        }

        internal static readonly GetGanttExpandAllCommand Instance = new GetGanttExpandAllCommand();
    }

    /// <summary>
    /// Each filter getter below tests whether one built-in filter is in the set held in
    /// activeFilters.inner; each matching setter sends that filter together with the requested
    /// flag.
    /// </summary>
    [Serializable]
    internal sealed class GetIsDrivingPathFilterActive : FSharpFunc<Tuple<Model, Annotations.DatasetModel<GanttViewState>>, bool>
    {
        [DebuggerNonUserCode]
        internal GetIsDrivingPathFilterActive()
        {
        }

        public override bool Invoke(Tuple<Model, Annotations.DatasetModel<GanttViewState>> tupledArg)
        {
            Annotations.DatasetModel<GanttViewState> dataset = tupledArg.Item2;
            // A membership test, so the result depends only on whether DrivingPath is present, not
            // on which other filters are also active.
            return dataset.ganttView.options.activeFilters.inner.Contains(BuiltInActivityFilter.DrivingPath);
        }

        internal static readonly GetIsDrivingPathFilterActive Instance = new GetIsDrivingPathFilterActive();
    }

    /// <summary>
    /// The message names the filter explicitly, so turning it on or off addresses only DrivingPath.
    /// </summary>
    [Serializable]
    internal sealed class SetIsDrivingPathFilterActive : OptimizedClosures.FSharpFunc<bool, Tuple<Model, Annotations.DatasetModel<GanttViewState>>, Msg>
    {
        [DebuggerNonUserCode]
        internal SetIsDrivingPathFilterActive()
        {
        }

        public override Msg Invoke(bool isActive, Tuple<Model, Annotations.DatasetModel<GanttViewState>> _)
        {
            return Msg.NewSetGanttFilterIsActive(BuiltInActivityFilter.DrivingPath, isActive);
        }

        internal static readonly SetIsDrivingPathFilterActive Instance = new SetIsDrivingPathFilterActive();
    }

    /// <summary>
    /// Membership test for the DrivingPathFromPeriod filter in the active set.
    /// </summary>
    [Serializable]
    internal sealed class GetIsDrivingPathFromPeriodFilterActive : FSharpFunc<Tuple<Model, Annotations.DatasetModel<GanttViewState>>, bool>
    {
        [DebuggerNonUserCode]
        internal GetIsDrivingPathFromPeriodFilterActive()
        {
        }

        public override bool Invoke(Tuple<Model, Annotations.DatasetModel<GanttViewState>> tupledArg)
        {
            Annotations.DatasetModel<GanttViewState> dataset = tupledArg.Item2;
            return dataset.ganttView.options.activeFilters.inner.Contains(BuiltInActivityFilter.DrivingPathFromPeriod);
        }

        internal static readonly GetIsDrivingPathFromPeriodFilterActive Instance = new GetIsDrivingPathFromPeriodFilterActive();
    }

    /// <summary>
    /// Sends DrivingPathFromPeriod with the requested state; the tuple is ignored.
    /// </summary>
    [Serializable]
    internal sealed class SetIsDrivingPathFromPeriodFilterActive : OptimizedClosures.FSharpFunc<bool, Tuple<Model, Annotations.DatasetModel<GanttViewState>>, Msg>
    {
        [DebuggerNonUserCode]
        internal SetIsDrivingPathFromPeriodFilterActive()
        {
        }

        public override Msg Invoke(bool isActive, Tuple<Model, Annotations.DatasetModel<GanttViewState>> _)
        {
            return Msg.NewSetGanttFilterIsActive(BuiltInActivityFilter.DrivingPathFromPeriod, isActive);
        }

        internal static readonly SetIsDrivingPathFromPeriodFilterActive Instance = new SetIsDrivingPathFromPeriodFilterActive();
    }

    /// <summary>
    /// Membership test for the DrivingPathFromAllPeriods filter in the active set.
    /// </summary>
    [Serializable]
    internal sealed class GetIsDrivingPathFromAllPeriodsFilterActive : FSharpFunc<Tuple<Model, Annotations.DatasetModel<GanttViewState>>, bool>
    {
        [DebuggerNonUserCode]
        internal GetIsDrivingPathFromAllPeriodsFilterActive()
        {
        }

        public override bool Invoke(Tuple<Model, Annotations.DatasetModel<GanttViewState>> tupledArg)
        {
            Annotations.DatasetModel<GanttViewState> dataset = tupledArg.Item2;
            return dataset.ganttView.options.activeFilters.inner.Contains(BuiltInActivityFilter.DrivingPathFromAllPeriods);
        }

        internal static readonly GetIsDrivingPathFromAllPeriodsFilterActive Instance = new GetIsDrivingPathFromAllPeriodsFilterActive();
    }

    /// <summary>
    /// Sends DrivingPathFromAllPeriods with the requested state; the tuple is ignored.
    /// </summary>
    [Serializable]
    internal sealed class SetIsDrivingPathFromAllPeriodsFilterActive : OptimizedClosures.FSharpFunc<bool, Tuple<Model, Annotations.DatasetModel<GanttViewState>>, Msg>
    {
        [DebuggerNonUserCode]
        internal SetIsDrivingPathFromAllPeriodsFilterActive()
        {
        }

        public override Msg Invoke(bool isActive, Tuple<Model, Annotations.DatasetModel<GanttViewState>> _)
        {
            return Msg.NewSetGanttFilterIsActive(BuiltInActivityFilter.DrivingPathFromAllPeriods, isActive);
        }

        internal static readonly SetIsDrivingPathFromAllPeriodsFilterActive Instance = new SetIsDrivingPathFromAllPeriodsFilterActive();
    }

    /// <summary>
    /// Membership test for the Critical filter in the active set.
    /// </summary>
    [Serializable]
    internal sealed class GetIsCriticalFilterActive : FSharpFunc<Tuple<Model, Annotations.DatasetModel<GanttViewState>>, bool>
    {
        [DebuggerNonUserCode]
        internal GetIsCriticalFilterActive()
        {
        }

        public override bool Invoke(Tuple<Model, Annotations.DatasetModel<GanttViewState>> tupledArg)
        {
            Annotations.DatasetModel<GanttViewState> dataset = tupledArg.Item2;
            return dataset.ganttView.options.activeFilters.inner.Contains(BuiltInActivityFilter.Critical);
        }

        internal static readonly GetIsCriticalFilterActive Instance = new GetIsCriticalFilterActive();
    }

    /// <summary>
    /// Sends Critical with the requested state; the tuple is ignored.
    /// </summary>
    [Serializable]
    internal sealed class SetIsCriticalFilterActive : OptimizedClosures.FSharpFunc<bool, Tuple<Model, Annotations.DatasetModel<GanttViewState>>, Msg>
    {
        [DebuggerNonUserCode]
        internal SetIsCriticalFilterActive()
        {
        }

        public override Msg Invoke(bool isActive, Tuple<Model, Annotations.DatasetModel<GanttViewState>> _)
        {
            return Msg.NewSetGanttFilterIsActive(BuiltInActivityFilter.Critical, isActive);
        }

        internal static readonly SetIsCriticalFilterActive Instance = new SetIsCriticalFilterActive();
    }

    /// <summary>
    /// Membership test for the NearCritical filter in the active set.
    /// </summary>
    [Serializable]
    internal sealed class GetIsNearCriticalFilterActive : FSharpFunc<Tuple<Model, Annotations.DatasetModel<GanttViewState>>, bool>
    {
        [DebuggerNonUserCode]
        internal GetIsNearCriticalFilterActive()
        {
        }

        public override bool Invoke(Tuple<Model, Annotations.DatasetModel<GanttViewState>> tupledArg)
        {
            Annotations.DatasetModel<GanttViewState> dataset = tupledArg.Item2;
            return dataset.ganttView.options.activeFilters.inner.Contains(BuiltInActivityFilter.NearCritical);
        }

        internal static readonly GetIsNearCriticalFilterActive Instance = new GetIsNearCriticalFilterActive();
    }

    /// <summary>
    /// Sends NearCritical with the requested state; the tuple is ignored.
    /// </summary>
    [Serializable]
    internal sealed class SetIsNearCriticalFilterActive : OptimizedClosures.FSharpFunc<bool, Tuple<Model, Annotations.DatasetModel<GanttViewState>>, Msg>
    {
        [DebuggerNonUserCode]
        internal SetIsNearCriticalFilterActive()
        {
        }

        public override Msg Invoke(bool isActive, Tuple<Model, Annotations.DatasetModel<GanttViewState>> _)
        {
            return Msg.NewSetGanttFilterIsActive(BuiltInActivityFilter.NearCritical, isActive);
        }

        internal static readonly SetIsNearCriticalFilterActive Instance = new SetIsNearCriticalFilterActive();
    }

    /// <summary>
    /// Membership test for the NonCritical filter in the active set.
    /// </summary>
    [Serializable]
    internal sealed class GetIsNonCriticalFilterActive : FSharpFunc<Tuple<Model, Annotations.DatasetModel<GanttViewState>>, bool>
    {
        [DebuggerNonUserCode]
        internal GetIsNonCriticalFilterActive()
        {
        }

        public override bool Invoke(Tuple<Model, Annotations.DatasetModel<GanttViewState>> tupledArg)
        {
            Annotations.DatasetModel<GanttViewState> dataset = tupledArg.Item2;
            return dataset.ganttView.options.activeFilters.inner.Contains(BuiltInActivityFilter.NonCritical);
        }

        internal static readonly GetIsNonCriticalFilterActive Instance = new GetIsNonCriticalFilterActive();
    }

    /// <summary>
    /// Sends NonCritical with the requested state; the tuple is ignored.
    /// </summary>
    [Serializable]
    internal sealed class SetIsNonCriticalFilterActive : OptimizedClosures.FSharpFunc<bool, Tuple<Model, Annotations.DatasetModel<GanttViewState>>, Msg>
    {
        [DebuggerNonUserCode]
        internal SetIsNonCriticalFilterActive()
        {
        }

        public override Msg Invoke(bool isActive, Tuple<Model, Annotations.DatasetModel<GanttViewState>> _)
        {
            return Msg.NewSetGanttFilterIsActive(BuiltInActivityFilter.NonCritical, isActive);
        }

        internal static readonly SetIsNonCriticalFilterActive Instance = new SetIsNonCriticalFilterActive();
    }
}
