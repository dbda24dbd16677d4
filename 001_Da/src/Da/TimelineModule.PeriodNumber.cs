// TimelineModule.getPeriodNumber: the number of a node's period, for its caller (TimelineDetails.getForNode).
namespace Da
{
    public static partial class TimelineModule
    {
        /// The number of a node's period as the timeline shows it (the period root's periodNumber: its id + 1).
        public static int getPeriodNumber(TimelineNode node)
        {
            while (node.parentNode.IsSome)
            {
                node = node.parentNode.Value;
            }
            return ((TimelineNodeType.TimelinePeriod)node.nodeType).Item.periodNumber;
        }
    }
}
