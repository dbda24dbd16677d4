/*
 * Holds the F# function objects that DelayCalculation passes to collection functions when it
 * unifies schedules into snapshots, diffs them and builds WBS structures. ScheduleToSnapshot
 * captures the shared calendar, WBS, activity and relationship lookup tables once. It then hands
 * all of them, with each indexed (project info, schedule) pair, to unifySnapshot, so every
 * snapshot is resolved against the same tables. Stateless singletons copy read-only collections
 * into arrays, mask event words down to activity ids and read the added flag of WBS events. Other
 * closures keep the global WBS node table and per-activity node indexes to label activities or
 * chains by WBS code. SnapshotFacet is an eleven-case tagged value with equality and ordering.
 */
namespace Da
{
    public static partial class DelayCalculation
    {
        internal sealed partial class ScheduleToSnapshot :
            global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int,
                global::System.Tuple<global::Da.Types.ProjectInfoSDA,
                    global::Drarotro.Schedule>,
                global::System.Tuple<global::Da.Types.ScheduleSnapshot,
                    global::UtilFs.Collections.TypedIndexArray<int>>>
        {
            /// <summary>
            /// Only stores references. The two Dictionary arguments are reference types, so the
            /// very same dictionary instances reach every later Invoke, and any entries
            /// unifySnapshot adds to them during one call are present for the next. The order in
            /// which snapshots are unified can therefore affect which ids those dictionaries hand
            /// out.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ScheduleToSnapshot(DelayCalculation.LoadedDataset dataset,
                UtilFs.Collections.TypedIndexArray<
                    global::Da.Types.UnifiedCalendar> globalCalendars,
                UtilFs.Collections.TypedIndexArray<
                    global::Da.Types.UnifiedCalendarVersion> versions,
                global::System.Collections.Generic.Dictionary<
                    global::System.ValueTuple<string,
                        global::Drarotro.CalendarType>, int>
                    calendarIdsByNameAndType,
                global::System.Collections.Generic.Dictionary<int,
                    global::UtilFs.Collections.TypedIndexArray<int>>
                    wbsScheduleIdToGlobalIdByProject,
                global::Drarotro.Helpers.AutoIncrementDictionary<string>
                    wbsNodeNames, global::Da.Types.UnifiedWbs globalWbs,
                global::Drarotro.Helpers.AutoIncrementDictionary<
                    global::System.ValueTuple<int, string>> activityNames,
                global::System.Collections.Generic.Dictionary<string, int>
                    globalActIdByActCode,
                global::System.Collections.Generic.Dictionary<
                    global::System.ValueTuple<int, int, global::Drarotro.RelationshipType>,
                    int> globalRelIdByGlobalActIds,
                global::Da.Types.UnifiedNetwork network)
            {
                // The constructor assigns each captured value once, and Invoke below only reads
                // them back out and passes them on.
                this.dataset = dataset;
                this.globalCalendars = globalCalendars;
                this.versions = versions;
                this.calendarIdsByNameAndType = calendarIdsByNameAndType;
                this.wbsScheduleIdToGlobalIdByProject =
                    wbsScheduleIdToGlobalIdByProject;
                this.wbsNodeNames = wbsNodeNames;
                this.globalWbs = globalWbs;
                this.activityNames = activityNames;
                this.globalActIdByActCode = globalActIdByActCode;
                this.globalRelIdByGlobalActIds = globalRelIdByGlobalActIds;
                this.network = network;
            }

            /// <summary>
            /// Runs as a two-argument F# function, receiving both arguments in one call. idx goes
            /// straight through as unifySnapshot's index argument, and the tuple is unpacked into
            /// its project information and schedule parts.
            /// </summary>
            public override
                global::System.Tuple<
                    global::Da.Types.ScheduleSnapshot,
                    global::UtilFs.Collections.TypedIndexArray<int>>
                Invoke(int idx,
                    global::System.Tuple<global::Da.Types.ProjectInfoSDA,
                        global::Drarotro.Schedule> tupledArg)
            {
         
                // The arguments follow unifySnapshot's parameter list, not the constructor's.
                // calendarIdsByNameAndType is passed after network rather than third, so the two
                // orders must not be aligned by mistake. The result pair of snapshot and int index
                // array comes back from unifySnapshot untouched.
                return
                    global::Da.DelayCalculation.unifySnapshot(
                        this.dataset,
                        this.globalCalendars,
                        this.versions,
                        this.wbsScheduleIdToGlobalIdByProject,
                        this.wbsNodeNames,
                        this.globalWbs,
                        this.activityNames,
                        this.globalActIdByActCode,
                        this.globalRelIdByGlobalActIds,
                        this.network, this.calendarIdsByNameAndType, idx,
                        tupledArg.Item1, tupledArg.Item2);
            }
        }

        /// <summary>
        /// Stateless converter from a read-only collection of external relationship changes to an
        /// array. An empty collection yields an empty array, and Seq.toArray raises
        /// ArgumentNullException for a null source.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class ExternalRelationshipChangesToArray1 :
            global::Microsoft.FSharp.Core.FSharpFunc<
                global::System.Collections.Generic.IReadOnlyCollection<
                    global::Da.ExternalRelationshipChange>,
                global::Da.ExternalRelationshipChange[]>
        {
            /// <summary>
            /// Nothing to initialise because Invoke reads no fields. Callers can share the static
            /// Instance instead of constructing new ones.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ExternalRelationshipChangesToArray1()
            {
             
            }

            public override global::Da.ExternalRelationshipChange[] Invoke(
                global::System.Collections.Generic.IReadOnlyCollection<
                    global::Da.ExternalRelationshipChange> source)
            {
         
                // The cast only widens the static type to IEnumerable. SeqModule.ToArray
                // enumerates the source once, in its own order, into a newly allocated array, so
                // later changes to the source collection do not show up in the result.
                return
                    global::Microsoft.FSharp.Collections.SeqModule.ToArray<
                        global::Da.ExternalRelationshipChange>(
                        (global::System.Collections.Generic.IEnumerable<global::Da.ExternalRelationshipChange>)
                        source);
            }

            /// <summary>
            /// One shared instance is enough because the type has no state, and reusing it avoids
            /// allocating a function object per use.
            /// </summary>
            internal static readonly DelayCalculation.ExternalRelationshipChangesToArray1 Instance =
                new global::Da.DelayCalculation.ExternalRelationshipChangesToArray1();
        }

        /// <summary>
        /// Same conversion as ExternalRelationshipChangesToArray1, but for external relationships
        /// that carry a driving date.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class ExternalRelsWithDrivingDateToArray1 :
            global::Microsoft.FSharp.Core.FSharpFunc<
                global::System.Collections.Generic.IReadOnlyCollection<
                    global::Da.Types.ExternalRelationshipWithDrivingDate>,
                global::Da.Types.ExternalRelationshipWithDrivingDate[]>
        {
            /// <summary>
            /// No state to set up, so the shared Instance serves every caller.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ExternalRelsWithDrivingDateToArray1()
            {
             
            }

            public override global::Da.Types.ExternalRelationshipWithDrivingDate[
                ] Invoke(
                    global::System.Collections.Generic.IReadOnlyCollection<
                        global::Da.Types.ExternalRelationshipWithDrivingDate>
                        source)
            {
         
                // Enumerates the collection once into a new array in enumeration order. An empty
                // input gives a zero-length array rather than null.
                return
                    global::Microsoft.FSharp.Collections.SeqModule.ToArray<
                        global::Da.Types.ExternalRelationshipWithDrivingDate>(
                        (global::System.Collections.Generic.
                        IEnumerable<global::Da.Types.
                        ExternalRelationshipWithDrivingDate>)source);
            }

            /// <summary>
            /// Shared singleton, usable wherever a function from this collection type to an array
            /// is expected.
            /// </summary>
            internal static readonly DelayCalculation.ExternalRelsWithDrivingDateToArray1 Instance =
                new global::Da.DelayCalculation.ExternalRelsWithDrivingDateToArray1();
        }

        /// <summary>
        /// Behaves exactly like ExternalRelationshipChangesToArray1, as a distinct type with its
        /// own Instance. Changing one of them leaves the others as they are.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class ExternalRelationshipChangesToArray2 :
            global::Microsoft.FSharp.Core.FSharpFunc<
                global::System.Collections.Generic.IReadOnlyCollection<
                    global::Da.ExternalRelationshipChange>,
                global::Da.ExternalRelationshipChange[]>
        {
            /// <summary>
            /// Empty constructor, because the converter captures nothing.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ExternalRelationshipChangesToArray2()
            {
             
            }

            public override global::Da.ExternalRelationshipChange[] Invoke(
                global::System.Collections.Generic.IReadOnlyCollection<
                    global::Da.ExternalRelationshipChange> source)
            {
         
                // Widens the collection to IEnumerable and lets Seq.toArray build a fresh array,
                // so the caller gets its own array that does not alias the source.
                return
                    global::Microsoft.FSharp.Collections.SeqModule.ToArray<
                        global::Da.ExternalRelationshipChange>(
                        (global::System.Collections.Generic.IEnumerable<global::Da.ExternalRelationshipChange>)
                        source);
            }

            /// <summary>
            /// Singleton instance for this converter.
            /// </summary>
            internal static readonly DelayCalculation.ExternalRelationshipChangesToArray2 Instance =
                new global::Da.DelayCalculation.ExternalRelationshipChangesToArray2();
        }

        /// <summary>
        /// Same array conversion for driving-date relationships as
        /// ExternalRelsWithDrivingDateToArray1, kept as a separate type.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class ExternalRelsWithDrivingDateToArray2 :
            global::Microsoft.FSharp.Core.FSharpFunc<
                global::System.Collections.Generic.IReadOnlyCollection<
                    global::Da.Types.ExternalRelationshipWithDrivingDate>,
                global::Da.Types.ExternalRelationshipWithDrivingDate[]>
        {
            /// <summary>
            /// No fields, so construction does nothing beyond creating the object.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ExternalRelsWithDrivingDateToArray2()
            {
             
            }

            public override global::Da.Types.ExternalRelationshipWithDrivingDate[
                ] Invoke(
                    global::System.Collections.Generic.IReadOnlyCollection<
                        global::Da.Types.ExternalRelationshipWithDrivingDate>
                        source)
            {
         
                // Copies the elements into a new array in the order the collection enumerates
                // them.
                return
                    global::Microsoft.FSharp.Collections.SeqModule.ToArray<
                        global::Da.Types.ExternalRelationshipWithDrivingDate>(
                        (global::System.Collections.Generic.
                        IEnumerable<global::Da.Types.
                        ExternalRelationshipWithDrivingDate>)source);
            }

            /// <summary>
            /// Shared instance of this stateless converter.
            /// </summary>
            internal static readonly DelayCalculation.ExternalRelsWithDrivingDateToArray2 Instance =
                new global::Da.DelayCalculation.ExternalRelsWithDrivingDateToArray2();
        }

        /// <summary>
        /// A further copy of the external-relationship-change converter. An edit made to one of the
        /// three does not carry over to the others.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class ExternalRelationshipChangesToArray3 :
            global::Microsoft.FSharp.Core.FSharpFunc<
                global::System.Collections.Generic.IReadOnlyCollection<
                    global::Da.ExternalRelationshipChange>,
                global::Da.ExternalRelationshipChange[]>
        {
            /// <summary>
            /// Stateless, so the constructor body is empty.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ExternalRelationshipChangesToArray3()
            {
            }

            public override global::Da.ExternalRelationshipChange[] Invoke(
                global::System.Collections.Generic.IReadOnlyCollection<
                    global::Da.ExternalRelationshipChange> source)
            {
         
                // Converts to a new array via Seq.toArray. An empty collection yields an empty
                // array, and a null collection raises ArgumentNullException.
                return
                    global::Microsoft.FSharp.Collections.SeqModule.ToArray<
                        global::Da.ExternalRelationshipChange>(
                        (global::System.Collections.Generic.IEnumerable<global::Da.ExternalRelationshipChange>)
                        source);
            }

            /// <summary>
            /// Single shared instance, since Invoke depends on nothing but its argument.
            /// </summary>
            internal static readonly DelayCalculation.ExternalRelationshipChangesToArray3 Instance =
                new global::Da.DelayCalculation.ExternalRelationshipChangesToArray3();
        }

        /// <summary>
        /// Third converter for driving-date relationships, identical in behaviour to the other two.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class ExternalRelsWithDrivingDateToArray3 :
            global::Microsoft.FSharp.Core.FSharpFunc<
                global::System.Collections.Generic.IReadOnlyCollection<
                    global::Da.Types.ExternalRelationshipWithDrivingDate>,
                global::Da.Types.ExternalRelationshipWithDrivingDate[]>
        {
            /// <summary>
            /// Empty constructor for a converter without state.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ExternalRelsWithDrivingDateToArray3()
            {
             
            }

            public override global::Da.Types.ExternalRelationshipWithDrivingDate[
                ] Invoke(
                    global::System.Collections.Generic.IReadOnlyCollection<
                        global::Da.Types.ExternalRelationshipWithDrivingDate>
                        source)
            {
         
                // Enumerates the read-only collection once and returns its elements as a freshly
                // allocated array.
                return
                    global::Microsoft.FSharp.Collections.SeqModule.ToArray<
                        global::Da.Types.ExternalRelationshipWithDrivingDate>(
                        (global::System.Collections.Generic.
                        IEnumerable<global::Da.Types.
                        ExternalRelationshipWithDrivingDate>)source);
            }

            /// <summary>
            /// Reusable singleton of this converter.
            /// </summary>
            internal static readonly DelayCalculation.ExternalRelsWithDrivingDateToArray3 Instance =
                new global::Da.DelayCalculation.ExternalRelsWithDrivingDateToArray3();
        }

        /// <summary>
        /// Maps an activity-started event to an activity id by keeping only the low 31 bits of the
        /// event's word.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class ActivityStartedEventActId :
            global::Microsoft.FSharp.Core.FSharpFunc<global::Da.ActivityStartedEvent,
                int>
        {
            /// <summary>
            /// No captured state; use Instance.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ActivityStartedEventActId()
            {
             
            }

            public override int Invoke(global::Da.ActivityStartedEvent ase)
            {
         
                // int.MaxValue is 0x7FFFFFFF, so the AND clears only bit 31. A word of 5 stays 5,
                // and int.MinValue | 5, which is -2147483643, also gives 5. The result therefore
                // always lies in 0..int.MaxValue, whatever the top bit holds.
                return ase.word & int.MaxValue;
            }

            /// <summary>
            /// Shared instance; the mapping depends only on the event passed in.
            /// </summary>
            internal static readonly DelayCalculation.ActivityStartedEventActId Instance =
                new global::Da.DelayCalculation.ActivityStartedEventActId();
        }

        /// <summary>
        /// Same 31-bit masking as ActivityStartedEventActId, applied to finished events, so both
        /// event kinds yield ids in the same non-negative range.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class ActivityFinishedEventActId :
            global::Microsoft.FSharp.Core.FSharpFunc<global::Da.ActivityFinishedEvent,
                int>
        {
            /// <summary>
            /// Stateless, so nothing is initialised.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ActivityFinishedEventActId()
            {
             
            }

            public override int Invoke(global::Da.ActivityFinishedEvent afe)
            {
         
                // Clears bit 31 of the word. For example, 0x80000009 gives 9 and 0x00000009 gives
                // 9, so two words that differ only in the top bit map to the same activity id.
                return afe.word & int.MaxValue;
            }

            /// <summary>
            /// Singleton for this id extractor.
            /// </summary>
            internal static readonly DelayCalculation.ActivityFinishedEventActId Instance =
                new global::Da.DelayCalculation.ActivityFinishedEventActId();
        }

        /// <summary>
        /// Projects a WBS node event onto its isAdded flag. The result is true exactly when the
        /// event's isAdded field is set, which makes the function usable as a predicate over such
        /// events.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class WbsNodeEventFlag :
            global::Microsoft.FSharp.Core.FSharpFunc<global::Da.WbsNodeAddedOrRemovedEvent,
                bool>
        {
            /// <summary>
            /// No fields, so the constructor is empty.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal WbsNodeEventFlag()
            {
             
            }

            public override bool Invoke(
                global::Da.WbsNodeAddedOrRemovedEvent props)
            {
         
                // Returns the stored flag as is; nothing else in the event is inspected.
                return props.isAdded;
            }

            /// <summary>
            /// Shared instance of the predicate.
            /// </summary>
            internal static readonly DelayCalculation.WbsNodeEventFlag Instance =
                new global::Da.DelayCalculation.WbsNodeEventFlag();
        }

        [global::System.Serializable()]
        internal sealed partial class DiffSnapshotsClosure :
            global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int,
                global::System.Tuple<global::Da.Types.ScheduleSnapshot,
                    global::Da.Types.ScheduleSnapshot>,
                global::Da.DiffedSnapshots>
        {
            /// <summary>
            /// Captured once per closure instance, so every call made through one instance applies
            /// the same setting for irregular actuals.
            /// </summary>
            public bool treatIrregularActualsAsProgress;
            /// <summary>
            /// The dataset the closure works against, stored as given when the closure is created.
            /// </summary>
            public DelayCalculation.UnifiedDataset dataset;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal DiffSnapshotsClosure(bool treatIrregularActualsAsProgress,
                DelayCalculation.UnifiedDataset dataset)
            {
                // The constructor only copies the two captured values into the public fields
                // above.
                this.treatIrregularActualsAsProgress =
                    treatIrregularActualsAsProgress;
                this.dataset = dataset;
            }
        }

        [global::System.Serializable()]
        internal sealed partial class RelsWbsMeasure :
            global::Microsoft.FSharp.Core.FSharpFunc<
                global::System.Collections.Generic.IEnumerable<
                    global::Da.Types.UnifiedRel>, int>
        {
            /// <summary>
            /// Global WBS node table. WbsNodeNameOfActivity and WbsNodeNameOfChain index the same
            /// kind of table by WBS node index.
            /// </summary>
            public UtilFs.Collections.TypedIndexArray<global::Da.Types.UnifiedWbsNode> globalWbsNodes;
            /// <summary>
            /// Activity-to-WBS-node index array of the same kind that the two name lookups below
            /// read by global activity id.
            /// </summary>
            public UtilFs.Collections.TypedIndexArray<int> actWbsNodes;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal RelsWbsMeasure(
                UtilFs.Collections.TypedIndexArray<
                    global::Da.Types.UnifiedWbsNode> globalWbsNodes,
                UtilFs.Collections.TypedIndexArray<int> actWbsNodes)
            {
                // Stores both arrays as given. The fields are public, so the closure's users can
                // read or replace them after construction.
                this.globalWbsNodes = globalWbsNodes;
                this.actWbsNodes = actWbsNodes;
            }
        }

        /// <summary>
        /// Wraps a function over IEnumerable of unified relationships so it can be called with an
        /// IReadOnlyList instead. F# function types are classes and have no variance, so the
        /// conversion needs a wrapper object.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class ReadOnlyRelsAdapter1 :
            global::Microsoft.FSharp.Core.FSharpFunc<
                global::System.Collections.Generic.IReadOnlyList<
                    global::Da.Types.UnifiedRel>, int>
        {
            /// <summary>
            /// The wrapped function, hidden from the debugger's variable view. Step into Invoke to
            /// follow what it computes.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(
                global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public
                global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Generic.IEnumerable<
                global::Da.Types.UnifiedRel>,
                int> clo1;

            /// <summary>
            /// Keeps the function to wrap; nothing is evaluated until Invoke.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ReadOnlyRelsAdapter1(
                global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Generic.IEnumerable<
                    global::Da.Types.UnifiedRel>,
                    int> clo1)
            {
                this.clo1 = clo1;
            }

            public override int Invoke(
                global::System.Collections.Generic.IReadOnlyList<
                    global::Da.Types.UnifiedRel> arg10)
            {
                // The cast is a reference conversion, so clo1 receives the same list object
                // without any copy, and clo1's int result is returned unchanged.
                return
                    clo1.Invoke(
                        (global::System.Collections.Generic.IEnumerable<global::Da.Types.
                        UnifiedRel>)arg10);
            }
        }

        /// <summary>
        /// Same adapter as ReadOnlyRelsAdapter1, declared as its own type. Each wraps whichever
        /// function it is constructed with.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class ReadOnlyRelsAdapter2 :
            global::Microsoft.FSharp.Core.FSharpFunc<
                global::System.Collections.Generic.IReadOnlyList<
                    global::Da.Types.UnifiedRel>, int>
        {
            /// <summary>
            /// Wrapped function, likewise hidden from the debugger's variable view.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(
                global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public
                global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Generic.IEnumerable<
                global::Da.Types.UnifiedRel>,
                int> clo1;

            /// <summary>
            /// Stores the wrapped function only.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ReadOnlyRelsAdapter2(
                global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Generic.IEnumerable<
                    global::Da.Types.UnifiedRel>,
                    int> clo1)
            {
                // clo1 must be non-null for Invoke to work, because Invoke calls it without
                // checking.
                this.clo1 = clo1;
            }

            public override int Invoke(
                global::System.Collections.Generic.IReadOnlyList<
                    global::Da.Types.UnifiedRel> arg10)
            {
         
                // Forwards the list as an IEnumerable to the wrapped function and returns its
                // count or measure as is.
                return
                    clo1.Invoke(
                        (global::System.Collections.Generic.IEnumerable<global::Da.Types.
                        UnifiedRel>)arg10);
            }
        }

        /// <summary>
        /// Resolves a global activity id to the full code of its WBS node through two array
        /// lookups.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class WbsNodeNameOfActivity :
            global::Microsoft.FSharp.Core.FSharpFunc<int, string>
        {
            /// <summary>
            /// Indexed by WBS node index, the value read from actWbsNodes.
            /// </summary>
            public UtilFs.Collections.TypedIndexArray<global::Da.Types.UnifiedWbsNode> globalWbsNodes;
            /// <summary>
            /// Indexed by global activity id; each entry is an index into globalWbsNodes.
            /// </summary>
            public UtilFs.Collections.TypedIndexArray<int> actWbsNodes;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal WbsNodeNameOfActivity(
                UtilFs.Collections.TypedIndexArray<
                    global::Da.Types.UnifiedWbsNode> globalWbsNodes,
                UtilFs.Collections.TypedIndexArray<int> actWbsNodes)
            {
                // Keeps the two arrays by reference, so the lookups see their contents at the time
                // Invoke runs, not at construction.
                this.globalWbsNodes = globalWbsNodes;
                this.actWbsNodes = actWbsNodes;
            }

            public override string Invoke(int globalActId)
            {
         
                // First lookup: the activity's WBS node index. For example, with actWbsNodes = [3,
                // 0, 3], activity 2 maps to node 3.
                int actIdIdx =
                    this.actWbsNodes.rawArrayUnsafe[globalActId];
                // Second lookup: node 3's _fullCode is returned directly. The node is not cloned
                // and the string is not rebuilt.
                return
                    this.globalWbsNodes.rawArrayUnsafe[actIdIdx]._fullCode;
            }
        }

        /// <summary>
        /// Labels a chain of links with the full WBS code of the chain's first activity.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class WbsNodeNameOfChain :
            global::Microsoft.FSharp.Core.FSharpFunc<global::Trees.ChainLink[],
                string>
        {
            public UtilFs.Collections.TypedIndexArray<global::Da.Types.UnifiedWbsNode> globalWbsNodes;
            public UtilFs.Collections.TypedIndexArray<int> actWbsNodes;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal WbsNodeNameOfChain(
                UtilFs.Collections.TypedIndexArray<
                    global::Da.Types.UnifiedWbsNode> globalWbsNodes,
                UtilFs.Collections.TypedIndexArray<int> actWbsNodes)
            {
                // Same pair of arrays as WbsNodeNameOfActivity, captured separately for this
                // closure.
                this.globalWbsNodes = globalWbsNodes;
                this.actWbsNodes = actWbsNodes;
            }

            public override string Invoke(
                global::Trees.ChainLink[] chainLinks)
            {
         
                // Only the first link decides the label; later links are ignored. An empty array
                // throws IndexOutOfRangeException here, so callers must pass at least one link.
                int idx = chainLinks[0].activityId;
                // The first link's activityId goes through the same activity-to-node array as in
                // WbsNodeNameOfActivity.
                int actIdIdx = this.actWbsNodes.rawArrayUnsafe[idx];
                // For example, with chain links on activities 7 and 12 and actWbsNodes[7] = 4, the
                // result is globalWbsNodes[4]._fullCode, whatever node activity 12 belongs to.
                return
                    this.globalWbsNodes.rawArrayUnsafe[actIdIdx]._fullCode;
            }
        }

        /// <summary>
        /// Two-argument callback that seeds percentCompleteByStructure with 0.0 for a structure
        /// index and ignores the tuple payload entirely.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class InitPercentComplete :
            global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int,
                global::System.Tuple<int, int[],
                    global::Microsoft.FSharp.Core.FSharpValueOption<global::Trees.TreeifiedSchedule>>,
                global::Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Shared with whoever created the closure. A Dictionary is a reference type, so the
            /// entries added here are visible through every other reference to it.
            /// </summary>
            public global::System.Collections.Generic.Dictionary<int, double>
                percentCompleteByStructure;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal InitPercentComplete(
                global::System.Collections.Generic.Dictionary<int, double>
                    percentCompleteByStructure)
            {
                // Stores the dictionary reference; nothing is added until Invoke runs.
                this.percentCompleteByStructure =
                    percentCompleteByStructure;
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(
                int idx,
                global::System.Tuple<int, int[],
                        global::Microsoft.FSharp.Core.FSharpValueOption<
                            global::Trees.TreeifiedSchedule>>
                    _arg1)
            {
         
                // Dictionary.Add throws ArgumentException if idx is already a key, so each index
                // may be seeded only once per dictionary. Calls with 0, 1 and 2 leave {0: 0.0, 1:
                // 0.0, 2: 0.0}.
                this.percentCompleteByStructure.Add(idx, 0.0);
                // F# represents unit as null, so returning null is how this callback produces its
                // unit result.
                return null;
            }
        }

        [global::System.Serializable()]
        internal sealed partial class StructurePercentClosure :
            global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int,
                global::System.Tuple<int, int[],
                    global::Microsoft.FSharp.Core.FSharpValueOption<global::Trees.TreeifiedSchedule>>,
                global::Da.ScheduleStructure.TreeifiedScheduleWithVisual>
        {
            /// <summary>
            /// Function from int to unit, kept for the closure's Invoke.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>
                reportPercent;
            /// <summary>
            /// Diffed dataset that the closure reads; stored as given.
            /// </summary>
            public DelayCalculation.DiffedDataset dataset;
            /// <summary>
            /// Unified network captured alongside the dataset, so both come from the same
            /// construction call.
            /// </summary>
            public global::Da.Types.UnifiedNetwork network;
            /// <summary>
            /// Global WBS node table, of the same type the WBS name lookups above index by node.
            /// </summary>
            public UtilFs.Collections.TypedIndexArray<
                global::Da.Types.UnifiedWbsNode> globalWbsNodes;

            /// <summary>
            /// A reference to a Dictionary. If the same instance was seeded by InitPercentComplete,
            /// its keys already exist, and writes through this field update those entries for every
            /// holder.
            /// </summary>
            public global::System.Collections.Generic.Dictionary<int, double>
                percentCompleteByStructure;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal StructurePercentClosure(
                global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>
                    reportPercent,
                DelayCalculation.DiffedDataset dataset,
                global::Da.Types.UnifiedNetwork network,
                UtilFs.Collections.TypedIndexArray<
                    global::Da.Types.UnifiedWbsNode> globalWbsNodes,
                global::System.Collections.Generic.Dictionary<int, double>
                    percentCompleteByStructure)
            {
                // Assigns all captured values in one step. The fields are public, so they can also
                // be changed after construction.
                this.reportPercent = reportPercent;
                this.dataset = dataset;
                this.network = network;
                this.globalWbsNodes = globalWbsNodes;
                this.percentCompleteByStructure =
                    percentCompleteByStructure;
            }
        }

        [global::System.Serializable()]
        [global::System.Runtime.InteropServices.StructLayout(
            global::System.Runtime.InteropServices.LayoutKind.Sequential,
            Size = 1,
            CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::Microsoft.FSharp.Core.StructAttribute()]
        [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(
            global::Microsoft.FSharp.Core.SourceConstructFlags.SumType |
            global::Microsoft.FSharp.Core.SourceConstructFlags.
                NonPublicRepresentation)]
        internal partial struct SnapshotFacet : global::System.IEquatable<DelayCalculation.SnapshotFacet>,
            global::System.Collections.IStructuralEquatable,
            global::System.IComparable<DelayCalculation.SnapshotFacet>, global::System.IComparable,
            global::System.Collections.IStructuralComparable
        {
            /// <summary>
            /// The value's case number. The static properties below build values with 0 through 10,
            /// and each Is property compares Tag with the same number.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(
                global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int _tag;

            /// <summary>
            /// Case 0. Each static case property returns a new struct value holding its case
            /// number; being a value type, this involves no heap allocation.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.DebuggerBrowsableAttribute(
                global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal static DelayCalculation.SnapshotFacet CalRevision
            {
                // The UnionCase number in this attribute, the constructor argument and the Is
                // check must all agree. Renumbering one without the others makes the Is test
                // disagree with the declared case.
                [global::
                    Microsoft.FSharp.Core.CompilationMappingAttribute(
                        global::Microsoft.FSharp.Core.SourceConstructFlags.
                            UnionCase, 0)]
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get { return new DelayCalculation.SnapshotFacet(0); }
            }

            /// <summary>
            /// True only for values built with case number 0.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.DebuggerBrowsableAttribute(
                global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal bool IsCalRevision
            {
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get { return this.Tag == 0; }
            }

            /// <summary>
            /// Case 1.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.DebuggerBrowsableAttribute(
                global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal static DelayCalculation.SnapshotFacet ActExistence
            {
                // Declared as union case 1, matching the value 1 passed to the constructor in the
                // getter.
                [global::
                    Microsoft.FSharp.Core.CompilationMappingAttribute(
                        global::Microsoft.FSharp.Core.SourceConstructFlags.
                            UnionCase, 1)]
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get { return new DelayCalculation.SnapshotFacet(1); }
            }

            /// <summary>
            /// True only when Tag is 1.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.DebuggerBrowsableAttribute(
                global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal bool IsActExistence
            {
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get { return this.Tag == 1; }
            }

            /// <summary>
            /// Case 2.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.DebuggerBrowsableAttribute(
                global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal static DelayCalculation.SnapshotFacet ActCalendarId
            {
                // Declared as union case 2, matching the constructor argument.
                [global::
                    Microsoft.FSharp.Core.CompilationMappingAttribute(
                        global::Microsoft.FSharp.Core.SourceConstructFlags.
                            UnionCase, 2)]
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get { return new DelayCalculation.SnapshotFacet(2); }
            }

            /// <summary>
            /// Tests Tag against 2.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.DebuggerBrowsableAttribute(
                global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal bool IsActCalendarId
            {
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get { return this.Tag == 2; }
            }

            /// <summary>
            /// Case 3.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.DebuggerBrowsableAttribute(
                global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal static DelayCalculation.SnapshotFacet ActType
            {
                // Case number 3 in both the attribute and the getter.
                [global::
                    Microsoft.FSharp.Core.CompilationMappingAttribute(
                        global::Microsoft.FSharp.Core.SourceConstructFlags.
                            UnionCase, 3)]
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get { return new DelayCalculation.SnapshotFacet(3); }
            }

            /// <summary>
            /// True only when Tag is 3.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.DebuggerBrowsableAttribute(
                global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal bool IsActType
            {
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get { return this.Tag == 3; }
            }

            /// <summary>
            /// Case 4.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.DebuggerBrowsableAttribute(
                global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal static DelayCalculation.SnapshotFacet ActConstraint
            {
                // Declared as union case 4.
                [global::
                    Microsoft.FSharp.Core.CompilationMappingAttribute(
                        global::Microsoft.FSharp.Core.SourceConstructFlags.
                            UnionCase, 4)]
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get { return new DelayCalculation.SnapshotFacet(4); }
            }

            /// <summary>
            /// Tests Tag against 4.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.DebuggerBrowsableAttribute(
                global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal bool IsActConstraint
            {
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get { return this.Tag == 4; }
            }

            /// <summary>
            /// Case 5.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.DebuggerBrowsableAttribute(
                global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal static DelayCalculation.SnapshotFacet ActRemDuration
            {
                // Declared as union case 5.
                [global::
                    Microsoft.FSharp.Core.CompilationMappingAttribute(
                        global::Microsoft.FSharp.Core.SourceConstructFlags.
                            UnionCase, 5)]
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get { return new DelayCalculation.SnapshotFacet(5); }
            }

            /// <summary>
            /// True only when Tag is 5.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.DebuggerBrowsableAttribute(
                global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal bool IsActRemDuration
            {
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get { return this.Tag == 5; }
            }

            /// <summary>
            /// Case 6.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.DebuggerBrowsableAttribute(
                global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal static DelayCalculation.SnapshotFacet
                ActSuspendResume
            {
                // Case number 6 in both the attribute and the getter.
                [global::
                    Microsoft.FSharp.Core.CompilationMappingAttribute(
                        global::Microsoft.FSharp.Core.SourceConstructFlags.
                            UnionCase, 6)]
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get { return new DelayCalculation.SnapshotFacet(6); }
            }

            /// <summary>
            /// Tests Tag against 6.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.DebuggerBrowsableAttribute(
                global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal bool IsActSuspendResume
            {
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get { return this.Tag == 6; }
            }

            /// <summary>
            /// Case 7.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.DebuggerBrowsableAttribute(
                global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal static DelayCalculation.SnapshotFacet
                ActActualStart
            {
                // Declared as union case 7.
                [global::
                    Microsoft.FSharp.Core.CompilationMappingAttribute(
                        global::Microsoft.FSharp.Core.SourceConstructFlags.
                            UnionCase, 7)]
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get { return new DelayCalculation.SnapshotFacet(7); }
            }

            /// <summary>
            /// True only when Tag is 7.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.DebuggerBrowsableAttribute(
                global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal bool IsActActualStart
            {
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get { return this.Tag == 7; }
            }

            /// <summary>
            /// Case 8.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.DebuggerBrowsableAttribute(
                global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal static DelayCalculation.SnapshotFacet
                ActActualFinish
            {
                // Declared as union case 8.
                [global::
                    Microsoft.FSharp.Core.CompilationMappingAttribute(
                        global::Microsoft.FSharp.Core.SourceConstructFlags.
                            UnionCase, 8)]
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get { return new DelayCalculation.SnapshotFacet(8); }
            }

            /// <summary>
            /// Tests Tag against 8.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.DebuggerBrowsableAttribute(
                global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal bool IsActActualFinish
            {
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get { return this.Tag == 8; }
            }

            /// <summary>
            /// Case 9.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.DebuggerBrowsableAttribute(
                global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal static DelayCalculation.SnapshotFacet ActWbsNode
            {
                // Case number 9 in both the attribute and the getter.
                [global::
                    Microsoft.FSharp.Core.CompilationMappingAttribute(
                        global::Microsoft.FSharp.Core.SourceConstructFlags.
                            UnionCase, 9)]
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get { return new DelayCalculation.SnapshotFacet(9); }
            }

            /// <summary>
            /// True only when Tag is 9.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.DebuggerBrowsableAttribute(
                global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal bool IsActWbsNode
            {
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get { return this.Tag == 9; }
            }

            /// <summary>
            /// Case 10, the highest. A new case would take 11 and needs its own property and Is
            /// check, each using that same number.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.DebuggerBrowsableAttribute(
                global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal static DelayCalculation.SnapshotFacet ActName
            {
                // Declared as union case 10.
                [global::
                    Microsoft.FSharp.Core.CompilationMappingAttribute(
                        global::Microsoft.FSharp.Core.SourceConstructFlags.
                            UnionCase, 10)]
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get { return new DelayCalculation.SnapshotFacet(10); }
            }

            /// <summary>
            /// Tests Tag against 10; no Is property matches a Tag outside 0..10.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Diagnostics.DebuggerBrowsableAttribute(
                global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal bool IsActName
            {
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get { return this.Tag == 10; }
            }
        }
    }

}
