namespace Da
{
    /// <summary>
    /// An output computed for one schedule snapshot, with the snapshot's id
    /// (Database reads <c>output</c> and <c>snapshotId</c>).
    /// </summary>
    public sealed class SnapshotOutput<TOutput, TSnapshotId>
    {
        public readonly TOutput output;
        public readonly TSnapshotId snapshotId;

        public SnapshotOutput(TOutput output, TSnapshotId snapshotId)
        {
            this.output = output;
            this.snapshotId = snapshotId;
        }
    }
}
