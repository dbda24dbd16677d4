using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Da.Shared;
using Microsoft.FSharp.Core;
using UtilFs.Collections;

namespace Da.App
{
    /// The main window: on Loaded it runs the program's WindowLoadedCommand; the controls that take a controller (the
    /// timeline and report lists, the Gantt) get the program's controllers when its view model arrives.
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            Loaded += (_, _) => ((ICommand)((dynamic)DataContext).WindowLoadedCommand).Execute(null);
            DataContextChanged += (_, _) =>
            {
                dynamic vm = DataContext;
                timeline.Controller = vm.TimelineController;
                reportContents.Controller = vm.ReportTableOfContentsController;
                gantt.Controller = vm.GanttController;
                // a section the user picks in the report's contents is loaded (its row id is the section's index)
                reportContents.Controller.SelectionChanged += (Action<Controls.SuperListBoxInteractionSource>)(source =>
                {
                    dynamic dataset = ((dynamic)DataContext).Dataset;
                    if (source == Controls.SuperListBoxInteractionSource.User && reportContents.Controller.SelectedId is int id && (object)dataset != null)
                        ((ICommand)dataset.NavigateToSectionCommand).Execute(id);
                });
            };
        }
    }

    /// The Gantt control, hosted as a content element.
    public class GanttHost : Da.Views.GanttControl
    {
    }

    /// The program's Screen (Report, Gantt, Network) as the tab index, both ways.
    public class ScreenIndexConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is Da.Shared.Screen screen ? screen.Tag : 0;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            (int)value switch { 1 => Da.Shared.Screen.Gantt, 2 => Da.Shared.Screen.Network, _ => Da.Shared.Screen.Report };
    }

    /// A bool negated, both ways.
    public class NotConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);
    }

    /// The selected activity's sub-view (details, predecessors, successors) as its tab index, both ways.
    public class SubViewIndexConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is SelectedActivityDetailsSubView subView ? (int)subView : -1;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is int index && index >= 0 ? (SelectedActivityDetailsSubView)index : Binding.DoNothing;
    }

    /// A number (the near-critical hours) as the text of a box; text that is no number changes nothing.
    public class NumberTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is double number ? number.ToString(culture) : "";

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            double.TryParse(value as string, NumberStyles.Float, culture, out double number) ? number : Binding.DoNothing;
    }

    /// A screen pane's state as its collapsed flag (or as the pane's Visibility); a new flag keeps the pane's length.
    /// One instance per pane: it keeps the pane's last state.
    public class PaneCollapsedConverter : IValueConverter
    {
        ScreenPaneState last;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            last = value as ScreenPaneState;
            bool isCollapsed = last != null && last.isCollapsed;
            return targetType == typeof(Visibility) ? (isCollapsed ? Visibility.Collapsed : Visibility.Visible) : isCollapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            new ScreenPaneState(last?.uncollapsedLength, value is bool b && b);
    }

    /// Whether the Gantt column of the kind given as parameter is shown; a new flag gives the columns with that one
    /// shown or removed (added at the end when the columns lack it).
    public class GanttColumnShownConverter : IValueConverter
    {
        GanttColumn[] last = Array.Empty<GanttColumn>();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            last = value as GanttColumn[] ?? Array.Empty<GanttColumn>();
            var kind = (GanttColumnKind)parameter;
            return last.Any(column => column.kind == kind && !column.isRemoved);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var kind = (GanttColumnKind)parameter;
            bool isRemoved = !(value is bool b && b);
            var columns = last.Select(column => column.kind == kind ? new GanttColumn(kind, column.width, isRemoved) : column).ToList();
            if (!last.Any(column => column.kind == kind))
                columns.Add(new GanttColumn(kind, null, isRemoved));
            return columns.ToArray();
        }
    }

    /// The elements of a searchable list's first section (the activity views: the project finish, then each activity).
    public class ListElementsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is Controls.ISearchableListSource source && source.Sections.Count > 0 ? source.Sections[0].Elements : null;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// An activity view's code and name (the view keeps them in its fields and offers no property to read them).
    public class ActivityViewTextConverter : IValueConverter
    {
        static readonly FieldInfo code = typeof(Types.GlobalActivityView).GetField("code", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly FieldInfo name = typeof(Types.GlobalActivityView).GetField("name", BindingFlags.Instance | BindingFlags.NonPublic);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is Types.GlobalActivityView view ? ((code.GetValue(view) as string) + "  " + (name.GetValue(view) as string)).Trim() : "";

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// An element handle of the activity views as the index of the element, both ways; with the parameter "Optional"
    /// no selection (-1) is no handle (null), otherwise no selection changes nothing.
    public class ElementHandleIndexConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is ElementHandle handle ? handle.elementIdx : -1;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is int index && index >= 0 ? new ElementHandle(0, index)
            : "Optional".Equals(parameter) ? null : Binding.DoNothing;
    }

    /// The command parameter for the activity at this index of the activity views (index 0: the project finish, no
    /// activity; index i: activity i - 1), for the command named by the parameter.
    public class ActivityCommandParameterConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is int index) || index < 0)
                return null;
            int? actId = index == 0 ? null : index - 1;
            var actIdOpt = actId.HasValue ? FSharpValueOption<int>.NewValueSome(actId.Value) : FSharpValueOption<int>.ValueNone;
            return (parameter as string) switch
            {
                "Find" => new FindActivityArgs(actId) { FocusOnActivity = true },
                "Select" => new SelectActivityArgs(actId) { FocusOnActivity = true },
                "Activate" => new ActivateActivityCommandOptions { actId = actIdOpt },
                _ => actIdOpt,
            };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// The command parameter made from a number typed in a box, for the command named by the parameter: a Gantt row id
    /// ("Row"), that row found on the network ("NetworkRow"), an instant in minutes ("Instant"), or a network node
    /// clicked ("SingleClick", "DoubleClick", "SetAsTarget"); none while the text is no number.
    public class NumberCommandParameterConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!int.TryParse(value as string, NumberStyles.Integer, CultureInfo.CurrentCulture, out int number))
                return null;
            return (parameter as string) switch
            {
                "Row" => number,
                "NetworkRow" => new FindNodeParams { BarIdx = number, Screen = Da.Shared.Screen.Network },
                "Instant" => new SetCurrentInstantParameter { instant = number, restrictedToCurrentInterval = false },
                "SingleClick" => new NodeClickParameters { clickType = NodeClickType.SingleClick, nodeId = number },
                "DoubleClick" => new NodeClickParameters { clickType = NodeClickType.DoubleClick, nodeId = number },
                "SetAsTarget" => new NodeClickParameters { clickType = NodeClickType.SetAsTarget, nodeId = number },
                _ => null,
            };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// The report's sections as their titles: the project overview, then each period.
    public class ReportSectionTitlesConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is TypedIndexArray<Da.Report.Core.LoadedReportSection> sections
                ? sections.rawArrayUnsafe.Select(section => section is Da.Report.Core.LoadedReportSection.Period period
                    ? "Period " + (period.Item + 1) : "Project overview").ToArray()
                : null;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// The number of elements of a collection (0 for none).
    public class CountConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is ICollection collection ? collection.Count : 0;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// A colour of the program as a brush.
    public class ColorBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is Da.Shared.Color color ? new SolidColorBrush(System.Windows.Media.Color.FromRgb(color.r, color.g, color.b)) : Brushes.Transparent;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// The Gantt export's result as a message: complete, canceled, or why it failed.
    public class GanttExportResultConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is FSharpValueOption<Types.Cancellable<FSharpValueOption<Gantt.ExportError>>> result) || result.IsNone)
                return "";
            if (!(result.Value is Types.Cancellable<FSharpValueOption<Gantt.ExportError>>.Complete complete))
                return "The export was canceled.";
            if (complete.Item.IsNone)
                return "The export is complete.";
            var error = complete.Item.Value;
            return error.IsCouldNotCreateDirectory ? "The export failed: the folder could not be created."
                : error.IsDirectoryOverwriteScanFailed ? "The export failed: the folder's files could not be checked for overwriting."
                : error.IsUnknown ? "The export failed for an unknown reason."
                : "The export failed.";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
