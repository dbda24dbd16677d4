/*
 * Holds F# function objects for export error handling: one calls a unit-taking export function,
 * one maps an ExportError to a process exit code, and one turns a value option into a reference
 * option. Each function object is a stateless singleton. It also declares the fields of several
 * partial command and manager classes. The internal static Gantt class at the end sets up shared
 * lookup and cache collections once, in its static constructor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Da.Shared;
using Da.Views;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

#nullable enable

namespace Da
{
    public static partial class Gantt
    {
        /// <summary>
        /// Invoking this applies a unit-taking export function. The result is ValueNone or
        /// ValueSome of the error.
        /// </summary>
        [Serializable]
        internal sealed class ExportFuncInvoker : FSharpFunc<FSharpFunc<Unit, FSharpValueOption<Gantt.ExportError>>, FSharpValueOption<Gantt.ExportError>>
        {
            internal static readonly ExportFuncInvoker Instance = new ExportFuncInvoker();

            internal ExportFuncInvoker()
            {
            }

            public override FSharpValueOption<Gantt.ExportError> Invoke(FSharpFunc<Unit, FSharpValueOption<Gantt.ExportError>> func)
            {
                // F# represents the unit value as null, so passing null supplies the unit
                // argument.
                return func.Invoke(null!);
            }
        }

        [Serializable]
        internal sealed class ExportErrorToExitCode : FSharpFunc<Gantt.ExportError, int>
        {
            internal static readonly ExportErrorToExitCode Instance = new ExportErrorToExitCode();

            internal ExportErrorToExitCode()
            {
            }

            /// <summary>
            /// CouldNotCreateDirectory, Unknown and any other case give exit code 1. Only
            /// DirectoryOverwriteScanFailed gives a distinct code, 4.
            /// </summary>
            public override int Invoke(Gantt.ExportError err)
            {
                Gantt.ExportError exportError = err;
                // F# generates IsX properties for union cases, so these property patterns test
                // which case the error is.
                if (exportError is { IsCouldNotCreateDirectory: true })
                {
                    return 1;
                }

                if (exportError is { IsDirectoryOverwriteScanFailed: true })
                {
                    return 4;
                }

                if (exportError is { IsUnknown: true })
                {
                    return 1;
                }

                return 1;
            }
        }

        [Serializable]
        internal sealed class ExportErrorToOption : FSharpFunc<FSharpValueOption<Gantt.ExportError>, FSharpOption<Gantt.ExportError>>
        {
            internal static readonly ExportErrorToOption Instance = new ExportErrorToOption();

            internal ExportErrorToOption()
            {
            }

            /// <summary>
            /// Delegates the struct-to-reference option conversion to UtilFs.ValueOption.toOption.
            /// </summary>
            public override FSharpOption<Gantt.ExportError> Invoke(FSharpValueOption<Gantt.ExportError> value)
            {
                return UtilFs.ValueOption.toOption<Gantt.ExportError>(value);
            }
        }

        [Serializable]
        public partial class BrowseExportPathCommand : ICommand
        {
            internal Gantt.ExportVM vm = null!;

            /// <summary>
            /// The event is typed with EventHandler and EventArgs, the delegate shape of
            /// ICommand.CanExecuteChanged.
            /// </summary>
            internal FSharpEvent<EventHandler, EventArgs> ev = null!;
        }

        [Serializable]
        public partial class ScheduleDetailsManager
        {
            /// <summary>
            /// Fields initialised with null! are declared non-null but hold null until assigned, so
            /// they must be set before use.
            /// </summary>
            internal DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache = null!;

            internal ScheduleDetailsController controller = null!;

            internal ScheduleInfoValues currentInfo = null!;

            internal ScheduleInfoTrends currentTrends = null!;

            /// <summary>
            /// These value-option fields start as ValueNone by default, meaning no dataset or
            /// simulation pointer yet.
            /// </summary>
            internal FSharpValueOption<DelayCalculation.PartitionedDataset> partitionedDataset;

            internal FSharpValueOption<Simulation.SimulationPtr> simEventPtr;
        }

        [Serializable]
        public partial class SelectedActivityDetailsManager
        {
            internal DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache = null!;

            internal SelectedActivityDetailsController controller = null!;

            internal SelectedActivityInfoValues currentInfo = null!;

            internal SelectedActivityInfoTrends currentTrends = null!;

            internal FSharpValueOption<DelayCalculation.PartitionedDataset> partitionedDataset;

            internal FSharpValueOption<Simulation.SimulationPtr> simEventPtr;
        }

        [Serializable]
        public partial class SelectedWbsNodeDetailsManager
        {
            internal DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache = null!;

            internal SelectedWbsNodeDetailsController controller = null!;

            internal SelectedWbsNodeInfoValues currentInfo = null!;

            internal FSharpValueOption<DelayCalculation.PartitionedDataset> partitionedDataset;

            internal FSharpValueOption<Simulation.SimulationPtr> simEventPtr;
        }
    }
}

namespace Da.Internal
{
    internal static class Gantt
    {
        /// <summary>
        /// Four sort fields, in the order set by the static constructor.
        /// </summary>
        internal static readonly Da.Shared.ActivitySortField[] activityListFields;

        /// <summary>
        /// A first-in, first-out queue of critical interval lists.
        /// </summary>
        internal static readonly Queue<List<Da.Shared.CriticalInterval>> criticalIntervalsCache;

        internal static readonly HashSet<object> simulatedPartitionedDatasets;

        internal static int simulatedPartitionedDatasetCount;

        /// <summary>
        /// The runtime runs this once, before the class is first used, so the readonly fields are
        /// set before any reader sees them.
        /// </summary>
        static Gantt()
        {
            activityListFields = new Da.Shared.ActivitySortField[]
            {
                Da.Shared.ActivitySortField.ActivityId,
                Da.Shared.ActivitySortField.TopoOrdinal,
                Da.Shared.ActivitySortField.RemainingEarlyStart,
                Da.Shared.ActivitySortField.RemainingEarlyFinish
            };
            criticalIntervalsCache = new Queue<List<Da.Shared.CriticalInterval>>();
            // ReferenceEqualityComparer makes membership depend on object identity, so two
            // distinct datasets that compare equal are both stored.
            simulatedPartitionedDatasets = new HashSet<object>(ReferenceEqualityComparer.Instance);
        }
    }
}

#nullable restore
