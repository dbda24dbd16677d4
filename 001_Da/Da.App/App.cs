using System;
using System.Windows;

namespace Da.App
{
    /// The application: it creates the main window and hands it to the program, which builds its context, checks the
    /// licence and runs its loop on the window.
    public class App : Application
    {
        [STAThread]
        public static void Main()
        {
            var app = new App();
            // The row templates and the templates of the shown values (Templates.xaml), for every window.
            app.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("/Da.App;component/Templates.xaml", UriKind.Relative) });
            var window = new MainWindow();
            Da.Program.run(window);
            app.Run(window);
        }
    }
}
