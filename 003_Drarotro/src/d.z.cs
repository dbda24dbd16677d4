/*
 * Holds shared empty defaults for the scheduling engine, an empty impulse record and an empty
 * integer set, built once at class initialization, plus a static integer field.
 */
#nullable disable
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Drarotro.Scheduling.Internal;

internal static class EngineDefaults
{
	/// <summary>
	/// The three integer fields are int.MaxValue rather than zero, and each collection is empty.
	/// Readonly fixes only the reference, so these collections stay empty only while no holder of
	/// this shared instance adds to them.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
	internal static readonly global::Drarotro.Scheduling.Engine.ImpulseData emptyImpulseData = new global::Drarotro.Scheduling.Engine.ImpulseData(int.MaxValue, int.MaxValue, int.MaxValue, new global::System.Collections.Generic.Dictionary<int, int>(), global::UtilFs.Collections.TypedIndexArray<bool>.Empty, global::UtilFs.Collections.TypedIndexArray<bool>.Empty, global::UtilFs.Collections.TypedIndexArray<global::Drarotro.Scheduling.Engine.ActShiftingStatus>.Empty, new global::System.Collections.Generic.HashSet<int>(), new global::System.Collections.Generic.List<global::Drarotro.Scheduling.StableOnFinishMinuteSwitchback>());

	/// <summary>
	/// Every reader gets this same set instance, not a fresh set per use.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
	internal static readonly global::System.Collections.Generic.HashSet<int> emptyIntSet = new global::System.Collections.Generic.HashSet<int>();

	/// <summary>
	/// Starts at zero, since a static int with no initializer defaults to zero.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
	internal static int initState;
}
