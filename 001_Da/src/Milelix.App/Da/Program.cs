using DelayCalculation;
using Gantt;
using Microsoft.Experimental.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Da.Report;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Channels;
using System.Windows.Controls;
using Controls;
using Types;
using Walk;
using Drarotro.Extensions;
using Microsoft.FSharp.Linq;
using System.Linq.Expressions;
using Microsoft.FSharp.Control;

namespace Da
{
    public static partial class Program
    {
        public partial record Msg
        {
            public record DatasetInitialized(
                string Item1,
                Either<(Schedule.T[], Milestone.T[]), StdException> Item2,
                string Item3,
                ScheduleInputsOutputsCache Item4,
                PartitionedDataset Item5) : Msg;

            public record CancelDatasetProcessing(Program.RestorationStep Item) : Msg;
            public record SelectTimelineNode(FSharpValueOption<abz<FSharpValueOption<int>, bool, int, SuperListBoxSelectionOffsetMode>> Item) : Msg;
            public record SelectActivity(Shared.SelectActivityArgs Item) : Msg;
            public record FindActivity(Shared.FindActivityArgs Item) : Msg;
            public record SelectScreen(Shared.Screen Item) : Msg;
            public record GoToReportSection(int sectionId) : Msg;
            public record SetProjectFinishChartSeriesMode(Shared.CurCumChartSeriesMode Item) : Msg;
            public record SetProjectFinishChartXAxisMode(Shared.CurCumChartXAxisMode Item) : Msg;
            public record SetProjectRemDurChartSeriesMode(Shared.CurCumChartSeriesMode Item) : Msg;
            public record SetProjectRemDurChartXAxisMode(Shared.CurCumChartXAxisMode Item) : Msg;
            public record OnReportExportComplete(Cancellable<FSharpValueOption<Report.Core.ExportError>> Item) : Msg;
            public record GanttSelectRow(FSharpValueOption<int> Item) : Msg;
            public record GanttChangeSelectedActivitySubView(Shared.SelectedActivityDetailsSubView Item) : Msg;
            public record SetGanttLock(bool Item) : Msg;
            public record SetGanttSortField(Shared.ActivitySortField Item) : Msg;
            public record SetGanttSortFieldIsAscending(bool Item) : Msg;
            public record SetGanttIsGroupedByWbs(bool Item) : Msg;
            public record SetGanttIsFilteringEnabled(bool Item) : Msg;
            public record SetGanttMustAllFiltersMatch(bool Item) : Msg;
            public record SetGanttFilterIsActive(BuiltInActivityFilter Item1, bool Item2) : Msg;
            public record SetGanttShowExceptionLines(bool Item) : Msg;
            public record OnGanttExportComplete : Msg;
        }
    }
}
