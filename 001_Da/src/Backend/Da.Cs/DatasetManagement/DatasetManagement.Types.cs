/*
 * Holds values shared across dataset management: encoding views for the UI, the default encoding's
 * position, placeholder statistics, paired title and message texts for missing items, path
 * separator constants, and debouncer instances keyed either by project model or by Guid. A few
 * mutable static counters are kept here as well.
 */
using Da.Cs;
using Da.Shared;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.IO;
using System.Windows.Data;

namespace Da
{
    public static partial class DatasetManagement
    {
        // The WPF views start on first use (in EncodingViews), not with the module's other values, which code that
        // never shows a view (the tree, the persistence) reads.
        internal static ListCollectionView encodingsView => EncodingViews.encodingsView;
        internal static ListCollectionView extendedEncodingsView => EncodingViews.extendedEncodingsView;

        static class EncodingViews
        {
            internal static readonly ListCollectionView encodingsView = ShortView(Types.encodings);
            /// <summary>
            /// LongView adds region grouping to the ListCollectionView it is given and returns that
            /// same object. Both fields therefore refer to one view, and encodingsView ends up
            /// grouped by region too.
            /// </summary>
            internal static readonly ListCollectionView extendedEncodingsView = LongView(encodingsView);
        }

        /// <summary>
        /// F#'s Array.findIndex throws when no element matches, so type initialization fails if no
        /// encoding has this region label.
        /// </summary>
        internal static readonly int defaultEncodingIndex =
            ArrayModule.FindIndex(FuncConvert.FromFunc<Types.FileEncoding, bool>(x => x.region == "Belrovel Default"), Types.encodings);

        /// <summary>
        /// Statistics with all counts zero and empty sets, labelled for a set that has not been
        /// analysed yet.
        /// </summary>
        internal static readonly NodeStats newAnalysisSetStats =
            new NodeStats(0, 0, 0, SetModule.Empty<int>(), SetModule.Empty<int>(), "[New Analysis Set]");

        internal static int counter = 0;

        internal static readonly Tuple<string, string> snapshotNotFound = new Tuple<string, string>(
            "Snapshot not found",
            "This snapshot has been removed since the file was first imported. If this is acceptable, remove it by clicking the [remove snapshot] link.");

        internal static readonly Tuple<string, string> fileNotFound = new Tuple<string, string>(
            "File not found (or inaccessible)",
            "This file has been removed since it was first imported. If this is acceptable, remove it by clicking the [remove] link.");

        internal static readonly Tuple<string, string> folderNotFound = new Tuple<string, string>(
            "Folder not found (or inaccessible)",
            "This folder has been removed since it was first imported. If this is acceptable, remove it by clicking the [remove] link.");

        internal static readonly char separatorChar = Path.DirectorySeparatorChar;
        internal static char currentSeparatorChar = separatorChar;
        /// <summary>
        /// Computed once from currentSeparatorChar at type initialization, so later assignments to
        /// currentSeparatorChar leave this string unchanged.
        /// </summary>
        internal static readonly string separatorString = currentSeparatorChar.ToString();
        /// <summary>
        /// Holds both the primary and the alternate separator; on Windows these are backslash and
        /// forward slash.
        /// </summary>
        internal static readonly char[] separatorChars = new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };

        internal static readonly TaskDebouncer<OpenProjectModel> loadDatasetsDebouncer = new TaskDebouncer<OpenProjectModel>();
        internal static readonly TaskDebouncer<OpenProjectModel> openStoredDatasetDebouncer = new TaskDebouncer<OpenProjectModel>();
        /// <summary>
        /// These two key their debouncing by Guid, while the two above use a single debouncer each.
        /// </summary>
        internal static readonly TaskDebouncerByKey<Unit, Guid> saveStoredDatasetDebouncer = new TaskDebouncerByKey<Unit, Guid>();
        internal static readonly TaskDebouncerByKey<Unit, Guid> saveDatasetDebouncer = new TaskDebouncerByKey<Unit, Guid>();

        internal static int secondCounter;

        static ListCollectionView LongView(ListCollectionView r)
        {
            r.GroupDescriptions.Add(new PropertyGroupDescription("region"));
            return r;
        }

        /// <summary>
        /// The view wraps the encodings array directly, without copying it.
        /// </summary>
        static ListCollectionView ShortView(Types.FileEncoding[] xs) { return new ListCollectionView(xs); }

    }
}
