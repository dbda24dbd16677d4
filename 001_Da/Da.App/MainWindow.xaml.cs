using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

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
}
