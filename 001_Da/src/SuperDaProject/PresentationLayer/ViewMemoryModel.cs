using System;
using System.Collections.Generic;

namespace Da;

/// <summary>
/// Memory model for changing view windows.
/// Each collection holds tab name and view window pairs.
/// </summary>
public class ViewMemoryModel
{
    /// <summary>
    /// All application windows
    /// </summary>
    public static List<Tuple<string, object>>? ApplicationWindows = new List<Tuple<string, object>>();

    /// <summary>
    /// All full-screen view windows.
    /// </summary>
    public static List<Tuple<string, object>>? FullWindowCollection = new List<Tuple<string, object>>();

    /// <summary>
    /// All full-screen view windows and their sub windows.
    /// </summary>
    public static List<Tuple<string, object>>? FullWindowAndSubWindowCollection = new List<Tuple<string, object>>();

    /// <summary>
    /// All data view windows.
    /// </summary>
    public static List<Tuple<string, object>>? DataWindowCollection = new List<Tuple<string, object>>();

    /// <summary>
    /// All partial view windows.
    /// </summary>
    public static List<Tuple<string, object>>? PartialWindowCollection = new List<Tuple<string, object>>();
}
