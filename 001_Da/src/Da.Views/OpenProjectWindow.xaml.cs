using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace Da.Views
{
    /// The open-project dialog (OpenProjectWindow.xaml); the Program opens it through subModelWin, with the view model of
    /// DatasetManagement.bindings as its DataContext.
    public partial class OpenProjectWindow : Window
    {
        public OpenProjectWindow()
        {
            InitializeComponent();
        }

        /// Files and folders dropped on the window go to the bindings' DropFilesCommand, which reads them off the drop.
        void OnDrop(object sender, DragEventArgs e)
        {
            if (DataContext == null) return;
            var command = ((dynamic)DataContext).DropFilesCommand as ICommand;
            if (command != null && command.CanExecute(e)) command.Execute(e);
        }
    }

    /// A bool and its negation, both ways (the second of two radio buttons bound to one bool).
    public class NotConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is bool b ? !b : value;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value is bool b ? !b : value;
    }
}
