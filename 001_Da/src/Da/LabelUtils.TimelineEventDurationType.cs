namespace Da
{
    /// <summary>Whether a timeline event happens at an instant or spans an interval.</summary>
    public enum TimelineEventDurationType
    {
        Instant,
        Interval
    }
}
