// The parts of the TimelineDetails module that no first-commit file holds, written from their callers
// (telvetor/xCs/Da/TimelineDetails.cs's getForNode and the other chunks) and the chunks beside them.
using System;
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class TimelineDetails
    {
        internal sealed partial class RealTimeToDate7
        {
            public override DateTime Invoke(int realTimeMin) => this.baseDate.AddMinutes(realTimeMin);
        }
    }
}
