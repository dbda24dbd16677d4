/*
 * Holds one schedule snapshot as an F# record type compiled to C#: 37 values are fixed at
 * construction and read back through get-only properties. Most per-item data sits in parallel
 * TypedIndexArray columns for WBS nodes, calendars, activities and relationships. Sparse extras
 * are kept in int-keyed dictionaries and plain int arrays, and a few scalar settings and modes
 * complete the record. Data moves one way, in through the constructor and out through the
 * properties, and the code here only stores and returns values without validating or computing
 * anything. ToString renders the whole record with F# structured formatting.
 */
using System;
using System.Collections.Generic;

namespace Da
{
	public static partial class Types
	{
		[Serializable]
		[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
		public sealed partial class ScheduleSnapshot : global::System.IEquatable<ScheduleSnapshot>, global::System.Collections.IStructuralEquatable
		{
			/// <summary>
			/// Tells the IL trimmer that keeping this constructor also requires keeping every
			/// public and non-public field and property of ScheduleSnapshot. Reflection-driven
			/// consumers such as the %+A formatter in ToString can then still find each member
			/// after trimming.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.Types.ScheduleSnapshot))]
			public ScheduleSnapshot(int projectId, global::Da.Types.ProjectInfoSDA xerProject, global::System.Guid snapshotId, int dataDate, global::Microsoft.FSharp.Core.FSharpValueOption<int> xerProjectFinish, global::UtilFs.Collections.TypedIndexArray<bool> wbsNodeExists, global::UtilFs.Collections.TypedIndexArray<int> wbsNodeName, global::UtilFs.Collections.TypedIndexArray<global::Da.Types.UnifiedCalendarVersion> calendarVersion, global::UtilFs.Collections.TypedIndexArray<bool> activityExists, global::UtilFs.Collections.TypedIndexArray<int> activityCalendarId, global::UtilFs.Collections.TypedIndexArray<global::Drarotro.ActivityType> activityType, global::UtilFs.Collections.TypedIndexArray<global::Drarotro.ActivityConstraint> activityConstraint, global::UtilFs.Collections.TypedIndexArray<int> activityCalculationConstraint, global::UtilFs.Collections.TypedIndexArray<int> activityOriginalDuration, global::UtilFs.Collections.TypedIndexArray<int> activityRemainingDuration, global::UtilFs.Collections.TypedIndexArray<double> activityPhysicalPercentComplete, global::UtilFs.Collections.TypedIndexArray<int> activityActualStart, global::UtilFs.Collections.TypedIndexArray<int> activityActualFinish, global::UtilFs.Collections.TypedIndexArray<int> activityWbsNode, global::UtilFs.Collections.TypedIndexArray<int> activityName, global::System.Collections.Generic.Dictionary<int, global::System.ValueTuple<int, int>> activitySuspendResume, global::System.Collections.Generic.Dictionary<int, global::Drarotro.Scheduling.ExternalEarlyStartDate> activityExternalEarlyStarts, global::System.Collections.Generic.Dictionary<int, int> activityExplicitExternalEarlyStarts, int[] alapActivities, global::UtilFs.Collections.TypedIndexArray<bool> relationshipExists, global::UtilFs.Collections.TypedIndexArray<int> relationshipLag, global::System.Collections.Generic.Dictionary<int, global::Da.Types.ExternalRelationshipWithDrivingDate[]> externalActivityPredecessors, global::System.Collections.Generic.Dictionary<int, global::Da.Types.ExternalRelationshipWithDrivingDate[]> externalActivitySuccessors, int[] externalProjects, bool ignoreExternalRelationships, bool useExpectedFinishes, global::Drarotro.StartToStartLagMode startToStartLagMode, global::Drarotro.ProgressedSchedulingMode progressedSchedulingMode, int[] migratedResourceDependentActivities, global::AlignedActivityEntry<int, global::Microsoft.FSharp.Core.FSharpValueOption<int>, global::Microsoft.FSharp.Core.FSharpValueOption<int>, global::Microsoft.FSharp.Core.FSharpValueOption<int>>[] alignedActivities, global::UtilFs.Collections.TypedIndexArray<int> activityXerIds, global::UtilFs.Collections.TypedIndexArray<int> activityXerFinishes)
			{
				// Each assignment stores its argument unchanged, with no null check, range check
				// or copy. A null collection is therefore accepted here and only fails later, when
				// a reader dereferences the property. Parameter order matches the
				// CompilationMapping sequence numbers 0 to 36, so reordering parameters without
				// renumbering the properties would misalign anything that builds or reads the
				// record by field order.
				this._projectId = projectId;
				this._xerProject = xerProject;
				this._snapshotId = snapshotId;
				this._dataDate = dataDate;
				// Absence is carried as ValueNone rather than a sentinel number. Because
				// FSharpValueOption is a struct, this field is copied by value and needs no
				// allocation.
				this._xerProjectFinish = xerProjectFinish;
				// The constructor does not relate the sizes of wbsNodeExists and wbsNodeName. Code
				// that reads both with the same index depends on the caller having built them to
				// matching lengths.
				this._wbsNodeExists = wbsNodeExists;
				this._wbsNodeName = wbsNodeName;
				this._calendarVersion = calendarVersion;
				// From here down to activityName, and again for activityXerIds and
				// activityXerFinishes, the activity columns are stored side by side with no length
				// check. A maintainer adding a new activity column has to keep it sized
				// consistently at every construction site, because nothing here enforces that.
				this._activityExists = activityExists;
				this._activityCalendarId = activityCalendarId;
				this._activityType = activityType;
				this._activityConstraint = activityConstraint;
				this._activityCalculationConstraint = activityCalculationConstraint;
				this._activityOriginalDuration = activityOriginalDuration;
				this._activityRemainingDuration = activityRemainingDuration;
				this._activityPhysicalPercentComplete = activityPhysicalPercentComplete;
				this._activityActualStart = activityActualStart;
				this._activityActualFinish = activityActualFinish;
				this._activityWbsNode = activityWbsNode;
				this._activityName = activityName;
				// The dictionaries are stored by reference. Entries added or removed later through
				// the caller's Dictionary object change what this snapshot exposes, even though
				// the property itself is get-only.
				this._activitySuspendResume = activitySuspendResume;
				this._activityExternalEarlyStarts = activityExternalEarlyStarts;
				this._activityExplicitExternalEarlyStarts = activityExplicitExternalEarlyStarts;
				// An int array is mutable even behind a get-only property, so any holder of
				// alapActivities can overwrite its elements. An empty array and a null reference
				// are both accepted.
				this._alapActivities = alapActivities;
				this._relationshipExists = relationshipExists;
				this._relationshipLag = relationshipLag;
				// Each dictionary value here is an array, which adds a second level of sharing.
				// Replacing an element inside one of these arrays is visible to every reader of
				// the snapshot.
				this._externalActivityPredecessors = externalActivityPredecessors;
				this._externalActivitySuccessors = externalActivitySuccessors;
				this._externalProjects = externalProjects;
				// The bools and the two Drarotro mode values are value types, copied in at
				// construction. Together with projectId, snapshotId and dataDate, they are the
				// parts no outside holder can alter afterwards, apart from direct writes to the
				// internal fields.
				this._ignoreExternalRelationships = ignoreExternalRelationships;
				this._useExpectedFinishes = useExpectedFinishes;
				this._startToStartLagMode = startToStartLagMode;
				this._progressedSchedulingMode = progressedSchedulingMode;
				this._migratedResourceDependentActivities = migratedResourceDependentActivities;
				// Each AlignedActivityEntry pairs an int with three optional ints. ValueNone in
				// any slot marks a missing value, so readers should test IsSome before reading
				// .Value.
				this._alignedActivities = alignedActivities;
				this._activityXerIds = activityXerIds;
				this._activityXerFinishes = activityXerFinishes;
			}

			/// <summary>
			/// Sequence number 0 makes projectId the first record field. FSharp.Reflection, for
			/// example FSharpType.GetRecordFields, and %A formatting order the fields by these
			/// numbers.
			/// </summary>
			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
			public int projectId
			{
				// DebuggerNonUserCode makes the debugger step over this getter instead of into it.
				// The same attribute appears on every getter below.
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					// Returns the backing field directly. Every getter in the class works this
					// way, with no computation, caching or defensive copy.
					return _projectId;
				}
			}

			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
			public global::Da.Types.ProjectInfoSDA xerProject
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _xerProject;
				}
			}

			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
			public global::System.Guid snapshotId
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _snapshotId;
				}
			}

			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
			public int dataDate
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _dataDate;
				}
			}

			/// <summary>
			/// A caller checks IsSome or IsNone before reading Value, because reading Value on
			/// ValueNone throws.
			/// </summary>
			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
			public global::Microsoft.FSharp.Core.FSharpValueOption<int> xerProjectFinish
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _xerProjectFinish;
				}
			}

			/// <summary>
			/// Returns the same TypedIndexArray instance that was passed to the constructor, not a
			/// copy. Writes made through it by one reader are seen by all others.
			/// </summary>
			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
			public global::UtilFs.Collections.TypedIndexArray<bool> wbsNodeExists
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _wbsNodeExists;
				}
			}

			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
			public global::UtilFs.Collections.TypedIndexArray<int> wbsNodeName
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _wbsNodeName;
				}
			}

			/// <summary>
			/// Holds one UnifiedCalendarVersion per index, returned by reference like the other
			/// TypedIndexArray columns.
			/// </summary>
			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
			public global::UtilFs.Collections.TypedIndexArray<global::Da.Types.UnifiedCalendarVersion> calendarVersion
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _calendarVersion;
				}
			}

			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 8)]
			public global::UtilFs.Collections.TypedIndexArray<bool> activityExists
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _activityExists;
				}
			}

			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 9)]
			public global::UtilFs.Collections.TypedIndexArray<int> activityCalendarId
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _activityCalendarId;
				}
			}

			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 10)]
			public global::UtilFs.Collections.TypedIndexArray<global::Drarotro.ActivityType> activityType
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _activityType;
				}
			}

			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 11)]
			public global::UtilFs.Collections.TypedIndexArray<global::Drarotro.ActivityConstraint> activityConstraint
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _activityConstraint;
				}
			}

			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 12)]
			public global::UtilFs.Collections.TypedIndexArray<int> activityCalculationConstraint
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _activityCalculationConstraint;
				}
			}

			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 13)]
			public global::UtilFs.Collections.TypedIndexArray<int> activityOriginalDuration
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _activityOriginalDuration;
				}
			}

			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 14)]
			public global::UtilFs.Collections.TypedIndexArray<int> activityRemainingDuration
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _activityRemainingDuration;
				}
			}

			/// <summary>
			/// This is the only double-valued column, and the constructor applies no range check to
			/// it. Any bounds a consumer expects must come from whoever built the array.
			/// </summary>
			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 15)]
			public global::UtilFs.Collections.TypedIndexArray<double> activityPhysicalPercentComplete
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _activityPhysicalPercentComplete;
				}
			}

			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 16)]
			public global::UtilFs.Collections.TypedIndexArray<int> activityActualStart
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _activityActualStart;
				}
			}

			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 17)]
			public global::UtilFs.Collections.TypedIndexArray<int> activityActualFinish
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _activityActualFinish;
				}
			}

			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 18)]
			public global::UtilFs.Collections.TypedIndexArray<int> activityWbsNode
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _activityWbsNode;
				}
			}

			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 19)]
			public global::UtilFs.Collections.TypedIndexArray<int> activityName
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _activityName;
				}
			}

			/// <summary>
			/// The dictionary values are ValueTuple pairs, so each lookup copies a struct out. Ids
			/// without an entry throw KeyNotFoundException through the indexer, so TryGetValue is
			/// the safe way to read sparse keys.
			/// </summary>
			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 20)]
			public global::System.Collections.Generic.Dictionary<int, global::System.ValueTuple<int, int>> activitySuspendResume
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _activitySuspendResume;
				}
			}

			/// <summary>
			/// Keys absent from this dictionary have no entry at all. As with the other sparse
			/// maps, use TryGetValue or ContainsKey rather than the indexer.
			/// </summary>
			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 21)]
			public global::System.Collections.Generic.Dictionary<int, global::Drarotro.Scheduling.ExternalEarlyStartDate> activityExternalEarlyStarts
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _activityExternalEarlyStarts;
				}
			}

			/// <summary>
			/// A plain int-to-int map, separate from activityExternalEarlyStarts, which holds
			/// ExternalEarlyStartDate values. The two are set independently and nothing here keeps
			/// their keys in agreement.
			/// </summary>
			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 22)]
			public global::System.Collections.Generic.Dictionary<int, int> activityExplicitExternalEarlyStarts
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _activityExplicitExternalEarlyStarts;
				}
			}

			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 23)]
			public int[] alapActivities
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _alapActivities;
				}
			}

			/// <summary>
			/// relationshipExists and relationshipLag form a second group of parallel columns. Like
			/// the activity columns, their lengths are not checked against each other.
			/// </summary>
			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 24)]
			public global::UtilFs.Collections.TypedIndexArray<bool> relationshipExists
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _relationshipExists;
				}
			}

			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 25)]
			public global::UtilFs.Collections.TypedIndexArray<int> relationshipLag
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _relationshipLag;
				}
			}

			/// <summary>
			/// Returns the shared dictionary. A key may map to an empty array or to null, since the
			/// constructor accepts both.
			/// </summary>
			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 26)]
			public global::System.Collections.Generic.Dictionary<int, global::Da.Types.ExternalRelationshipWithDrivingDate[]> externalActivityPredecessors
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _externalActivityPredecessors;
				}
			}

			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 27)]
			public global::System.Collections.Generic.Dictionary<int, global::Da.Types.ExternalRelationshipWithDrivingDate[]> externalActivitySuccessors
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _externalActivitySuccessors;
				}
			}

			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 28)]
			public int[] externalProjects
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _externalProjects;
				}
			}

			/// <summary>
			/// Stored as given, independent of whether externalActivityPredecessors,
			/// externalActivitySuccessors or externalProjects are populated. The constructor does
			/// not reconcile the flag with those collections.
			/// </summary>
			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 29)]
			public bool ignoreExternalRelationships
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _ignoreExternalRelationships;
				}
			}

			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 30)]
			public bool useExpectedFinishes
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _useExpectedFinishes;
				}
			}

			/// <summary>
			/// Enum values are stored as passed, and C# does not stop an undefined numeric value
			/// from being cast to the enum type. Consumers that switch on it need a default branch.
			/// </summary>
			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 31)]
			public global::Drarotro.StartToStartLagMode startToStartLagMode
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _startToStartLagMode;
				}
			}

			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 32)]
			public global::Drarotro.ProgressedSchedulingMode progressedSchedulingMode
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _progressedSchedulingMode;
				}
			}

			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 33)]
			public int[] migratedResourceDependentActivities
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _migratedResourceDependentActivities;
				}
			}

			/// <summary>
			/// The array's element type is a generic AlignedActivityEntry instantiated with an int
			/// and three FSharpValueOption&lt;int&gt; slots. The array is returned by reference.
			/// </summary>
			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 34)]
			public global::AlignedActivityEntry<int, global::Microsoft.FSharp.Core.FSharpValueOption<int>, global::Microsoft.FSharp.Core.FSharpValueOption<int>, global::Microsoft.FSharp.Core.FSharpValueOption<int>>[] alignedActivities
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _alignedActivities;
				}
			}

			/// <summary>
			/// activityXerIds and activityXerFinishes have the same TypedIndexArray&lt;int&gt;
			/// shape as the other activity columns and are shared by reference in the same way.
			/// </summary>
			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 35)]
			public global::UtilFs.Collections.TypedIndexArray<int> activityXerIds
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _activityXerIds;
				}
			}

			[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 36)]
			public global::UtilFs.Collections.TypedIndexArray<int> activityXerFinishes
			{
				[global::System.Diagnostics.DebuggerNonUserCode]
				get
				{
					return _activityXerFinishes;
				}
			}

			/// <summary>
			/// Produces text with F# structured formatting. The + flag makes the output name each
			/// field. The printer walks every field, including each TypedIndexArray, array and
			/// dictionary, so the string grows with the size of the schedule.
			/// </summary>
			public override string ToString()
			{
				// A new PrintfFormat object is created on each call, and the resulting curried
				// function is applied to this record with Invoke. Calling ToString in a hot path
				// or a logging loop therefore allocates and formats the whole snapshot every time.
				return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<ScheduleSnapshot, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Types.ScheduleSnapshot, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Da.Types.ScheduleSnapshot>("%+A")).Invoke(this);
			}

			/// <summary>
			/// The backing fields are internal and not readonly, so code in the same assembly can
			/// reassign them after construction and bypass the get-only properties.
			/// DebuggerBrowsable Never hides them so that debugger views show each value once,
			/// through its property.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal int _projectId;

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::Da.Types.ProjectInfoSDA _xerProject;

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::System.Guid _snapshotId;

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal int _dataDate;

			/// <summary>
			/// Holds the struct directly rather than a reference, so reading the property returns a
			/// copy of the option.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::Microsoft.FSharp.Core.FSharpValueOption<int> _xerProjectFinish;

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::UtilFs.Collections.TypedIndexArray<bool> _wbsNodeExists;

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::UtilFs.Collections.TypedIndexArray<int> _wbsNodeName;

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::UtilFs.Collections.TypedIndexArray<global::Da.Types.UnifiedCalendarVersion> _calendarVersion;

			/// <summary>
			/// This field and the activity fields that follow are the backing store for the
			/// parallel activity columns. Reassigning one internally without the others can leave
			/// columns of different lengths.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::UtilFs.Collections.TypedIndexArray<bool> _activityExists;

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::UtilFs.Collections.TypedIndexArray<int> _activityCalendarId;

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::UtilFs.Collections.TypedIndexArray<global::Drarotro.ActivityType> _activityType;

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::UtilFs.Collections.TypedIndexArray<global::Drarotro.ActivityConstraint> _activityConstraint;

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::UtilFs.Collections.TypedIndexArray<int> _activityCalculationConstraint;

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::UtilFs.Collections.TypedIndexArray<int> _activityOriginalDuration;

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::UtilFs.Collections.TypedIndexArray<int> _activityRemainingDuration;

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::UtilFs.Collections.TypedIndexArray<double> _activityPhysicalPercentComplete;

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::UtilFs.Collections.TypedIndexArray<int> _activityActualStart;

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::UtilFs.Collections.TypedIndexArray<int> _activityActualFinish;

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::UtilFs.Collections.TypedIndexArray<int> _activityWbsNode;

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::UtilFs.Collections.TypedIndexArray<int> _activityName;

			/// <summary>
			/// Like each dictionary field, this holds a reference shared with whoever constructed
			/// the snapshot. Dictionary allows concurrent reads but not a write running alongside
			/// them.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::System.Collections.Generic.Dictionary<int, global::System.ValueTuple<int, int>> _activitySuspendResume;

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::System.Collections.Generic.Dictionary<int, global::Drarotro.Scheduling.ExternalEarlyStartDate> _activityExternalEarlyStarts;

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::System.Collections.Generic.Dictionary<int, int> _activityExplicitExternalEarlyStarts;

			/// <summary>
			/// Array fields can be reassigned internally or have their elements changed by any
			/// holder. Neither change is reflected in snapshotId.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal int[] _alapActivities;

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::UtilFs.Collections.TypedIndexArray<bool> _relationshipExists;

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::UtilFs.Collections.TypedIndexArray<int> _relationshipLag;

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::System.Collections.Generic.Dictionary<int, global::Da.Types.ExternalRelationshipWithDrivingDate[]> _externalActivityPredecessors;

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::System.Collections.Generic.Dictionary<int, global::Da.Types.ExternalRelationshipWithDrivingDate[]> _externalActivitySuccessors;

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal int[] _externalProjects;

			/// <summary>
			/// A plain bool copied in by the constructor. It only changes if code inside the
			/// assembly writes the field directly.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal bool _ignoreExternalRelationships;

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal bool _useExpectedFinishes;

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::Drarotro.StartToStartLagMode _startToStartLagMode;

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::Drarotro.ProgressedSchedulingMode _progressedSchedulingMode;

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal int[] _migratedResourceDependentActivities;

			/// <summary>
			/// The generic element type is declared in the global namespace, which is why it is
			/// written with the global:: prefix and no namespace.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::AlignedActivityEntry<int, global::Microsoft.FSharp.Core.FSharpValueOption<int>, global::Microsoft.FSharp.Core.FSharpValueOption<int>, global::Microsoft.FSharp.Core.FSharpValueOption<int>>[] _alignedActivities;

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::UtilFs.Collections.TypedIndexArray<int> _activityXerIds;

			/// <summary>
			/// The last field, matching sequence number 36 and the final constructor parameter. A
			/// new field appended to the record would take number 37 and must be added in the same
			/// position to the constructor, property list and field list.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			internal global::UtilFs.Collections.TypedIndexArray<int> _activityXerFinishes;
		}
	}
}
