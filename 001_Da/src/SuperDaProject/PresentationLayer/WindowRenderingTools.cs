using System;
using System.Collections.Generic;
using System.Linq;

namespace Da;

/// <summary>
/// WPF Window rendering tools. Deals with, e.g. moving windows and
/// opening windows.
/// </summary>
public class WindowRenderingTools
{
    /// <summary>
    /// Opens a window, closing any window already opened under the same tab name.
    /// </summary>
    /// <param name="tabName"></param>
    /// <param name="windows"></param>
    /// <param name="view"></param>
    /// <param name="willOpenAsWindow"></param>
    /// <returns></returns>
    public static void ToggleWindow(string tabName, List<Tuple<string, object>>? windows, object view, bool willOpenAsWindow = true)
    {
        if (view is System.Windows.Window)
        {
            var window = (System.Windows.Window)view;

            // A null list means nothing is closed or shown.
            if (windows is null)
            {
                return;
            }

            // if a window is already open under this tab name, close it first.
            var exists = windows.Select((Tuple<string, object> t) => t);
            if (exists.Count() > 0)
            {
                // Only the first window under this tab name is closed; any further entries with
                // the same name stay.
                var currentWindow = windows.Where(x => x.Item1 == tabName).Select(x => x.Item2).OfType<System.Windows.Window>().FirstOrDefault();
                if (currentWindow != null)
                {
                    currentWindow.Close();
                    // Matches by reference rather than tab name, so only the entry for the window
                    // just closed is dropped. If none is found, Remove gets null and returns
                    // false.
                    windows.Remove(windows.Where(x => ReferenceEquals(x.Item2, currentWindow)).Select((Tuple<string, object> t) => t).FirstOrDefault()!);
                }
            }

            // Do not just open the window if willOpenAsWindow is false.
            if ( !willOpenAsWindow ) 
            {
                // With willOpenAsWindow false the call only closes the existing window for this
                // tab.
                return;
            }

            // do all of the event handling binding stuff.
            window.Closed += (s, e) =>
            {
                if (s.GetType() != null)
                {
                    //we need to remove the window from the list
                    //first we need to get it out
                    try
                    {
                        var items = windows.Where(x => ReferenceEquals(x.Item2, s)).Select((Tuple<string, object> t) => t);
                        windows.Remove(items.FirstOrDefault()!);
                    }
                    catch
                    {
                        // do nothing.
                    }
                }
            };

            window.SizeChanged += (s, e) =>
            {
                if (s.GetType() != null)
                {
                    //we need to remove the window from the list
                    //first we need to get it out
                    var items = windows.Where(x => ReferenceEquals(x.Item2, s)).Select((Tuple<string, object> t) => t);
                    // Moves this window's entry to the end of the list; if it has no entry, one is
                    // added.
                    windows.Remove(items.FirstOrDefault()!);
                    windows.Add(new Tuple<string, object>(tabName, s));
                }
            };

            // Registered before Show, with the handlers already attached.
            windows.Add(new Tuple<string, object>(tabName, window));
            window.Show();
        }
        else
        {
            // Do not do anything here as it is a UserControl.
        }
    }
}
