/*
 * Holds a timeline's state as serializable fields with no methods: per-period event nodes and root
 * nodes, a partition scheme, a node lookup table, a push/pull size limit, a list box controller
 * and an identifier, beside a byte-backed enum of sub-event kinds.
 */
using System;
using System.Collections.Concurrent;
using Microsoft.FSharp.Core;
using UtilFs;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using Elmish;

namespace Da
{
	[System.Serializable]
	[CompilationMapping(SourceConstructFlags.ObjectType)]
	public class Timeline
	{
		internal UtilFs.Collections.TypedIndexArray<PeriodTimelineEventNodes> timelineEventNodesByPeriod;
		internal UtilFs.Collections.TypedIndexArray<TimelineNode> periodRoots;
		internal Da.Shared.TimelinePartitionScheme partitionScheme;
		internal UtilFs.Collections.TypedIndexArray<TimelineNode> nodesLookup;
		internal int maxPushPullSize;
		internal Controls.SuperListBoxController listBox;
		internal System.Guid id;
	}

	[System.Serializable]
	[CompilationMapping(SourceConstructFlags.ObjectType)]
	public enum TimelineSubEventType : byte
	{
		/// <summary>
		/// Values are 0 through 4 in declaration order, so reordering these members changes their
		/// numeric values.
		/// </summary>
		Postponement, EarlyStart, Stall, EarlyFinish, OutOfSequenceProgress
	}
}
