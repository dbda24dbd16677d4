namespace Da
{
    // The open-project dialog's caption: whether the chosen snapshots can be loaded, and the caption's states.

    public static partial class DatasetManagement
    {
        /// Whether the chosen snapshots can be loaded: nothing runs, at least two active snapshots, none of them
        /// missing its file and no two at one data date (the caption's normal state, data errors aside).
        internal static bool did(OpenProjectModel model) =>
            model.processingMessage == null && model.nodeStats.numActiveSnapshots >= 2
            && model.nodeStats.numActiveNodesWithStorageErrors == 0 && model.nodeStats.snapshotsWithDuplicateDataDates.IsEmpty;
    }

    /// The state the dialog's caption shows (`CaptionGetter` works it out from the node stats).
    public enum OpenProjectCaption
    {
        NoneType,
        AnalysisType,
        ComparisonType,
        FilteredType,
        RealtimeType,
        NormalType,
        ErrorType,
    }
}
