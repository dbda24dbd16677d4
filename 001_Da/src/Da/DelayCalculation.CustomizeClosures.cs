/*
 * Packages small F#-style function objects and one union type that the delay calculation passes
 * around instead of lambdas. SnapshotFacet is a tag-only struct whose cases 11 to 14 compare, hash
 * and order purely by their integer tag. Several closures capture a list owned by the caller and
 * append to it on each Invoke, which builds up event batches and (id, added) existence logs in
 * call order. Other closures filter WBS name-change events or look up WBS groups. The
 * parameterless Get… classes each return one per-item array from a ScheduleSnapshot and are reused
 * through a static Instance. SetInProgressActsAtPeriodStart rebuilds a CustomizedDiff with the
 * in-progress activities of its "before" snapshot, and WbsOutputs is a record holding per-node
 * workday arrays and critical-interval lists.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using System;
using System.Collections.Generic;
using Tuple = System.Tuple;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using ClosedXML.Excel;
using System.Diagnostics.CodeAnalysis;
using Da.Shared;

namespace Da
{
    public static partial class DelayCalculation
    {
        internal partial struct SnapshotFacet : IEquatable<SnapshotFacet>, System.Collections.IStructuralEquatable, IComparable<SnapshotFacet>, IComparable, System.Collections.IStructuralComparable
        {
            /// <summary>
            /// Union case with tag 11; each getter call builds a new struct that holds only its
            /// tag, so two values of the same case are equal by value.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static SnapshotFacet WbsNodeExistence
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
                [DebuggerNonUserCode]
                get { return new SnapshotFacet(11); }
            }


            /// <summary>
            /// The struct carries no data besides the tag, so a tag check is the whole case test.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool IsWbsNodeExistence
            {
                [DebuggerNonUserCode]
                get { return _tag == 11; }
            }

            /// <summary>
            /// Union case with tag 12; IsWbsNodeName below is its test.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static SnapshotFacet WbsNodeName
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
                [DebuggerNonUserCode]
                get { return new SnapshotFacet(12); }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool IsWbsNodeName
            {
                [DebuggerNonUserCode]
                get { return _tag == 12; }
            }

            /// <summary>
            /// Cases 11 to 14 use consecutive tags, so CompareTo orders them WbsNodeExistence &lt;
            /// WbsNodeName &lt; RelExistence &lt; RelLag.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static SnapshotFacet RelExistence
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
                [DebuggerNonUserCode]
                get { return new SnapshotFacet(13); }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool IsRelExistence
            {
                [DebuggerNonUserCode]
                get { return _tag == 13; }
            }
            /// <summary>
            /// Union case with tag 14, the highest tag here, so it sorts after every other case
            /// shown.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static SnapshotFacet RelLag
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
                [DebuggerNonUserCode]
                get { return new SnapshotFacet(14); }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool IsRelLag
            {
                [DebuggerNonUserCode]
                get { return _tag == 14; }
            }

            /// <summary>
            /// Stores any int unchecked; a tag outside 11 to 14 gives a value that none of the Is
            /// properties here accept. DynamicDependency keeps the fields and properties from being
            /// trimmed, which the reflection-based %A printing below needs.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SnapshotFacet))]
            [DebuggerNonUserCode]
            internal SnapshotFacet(int _tag)
            {
                this._tag = _tag;
            }

            /// <summary>
            /// Exposes the raw case number, for example 13 for RelExistence.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int Tag
            {
                [DebuggerNonUserCode]
                get { return _tag; }
            }

            /// <summary>
            /// Debugger display text, built with F# structured %A formatting and its own format
            /// flags.
            /// </summary>
            [SpecialName]
            [DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SnapshotFacet, string>>(new PrintfFormat<FSharpFunc<SnapshotFacet, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            /// <summary>
            /// Uses F# %A printing, which reads the union through reflection, so the text names the
            /// case instead of showing the bare tag.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SnapshotFacet, string>>(new PrintfFormat<FSharpFunc<SnapshotFacet, string>, Unit, string, string, SnapshotFacet>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Ordering is the tag difference: RelLag (14) against WbsNodeName (12) gives 2, so
            /// RelLag sorts after it, and equal cases give 0.
            /// </summary>
            public int CompareTo(SnapshotFacet obj)
            {
                return _tag - obj._tag;
            }

            /// <summary>
            /// Unboxes the argument, so null or a value of another type throws instead of returning
            /// a result.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((SnapshotFacet)obj);
            }

            /// <summary>
            /// The supplied comparer is ignored because the tag is the only data; the result
            /// matches CompareTo(SnapshotFacet).
            /// </summary>
            public int CompareTo(object obj, System.Collections.IComparer comp)
            {
                return _tag - ((SnapshotFacet)obj)._tag;
            }

            /// <summary>
            /// The hash is the tag itself, which keeps it consistent with tag-only equality: equal
            /// cases always hash alike.
            /// </summary>
            public int GetHashCode(System.Collections.IEqualityComparer comp)
            {
                return _tag;
            }

            public override int GetHashCode()
            {
                // Passes through to the structural overload, whose comparer is unused, so the hash
                // equals Tag.
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Only the tags are compared; the comparer argument plays no part.
            /// </summary>
            internal bool Equals(SnapshotFacet obj, System.Collections.IEqualityComparer comp)
            {
                return _tag == obj._tag;
            }

            /// <summary>
            /// The type test comes first so that null or a boxed value of another type yields false
            /// instead of throwing at the cast.
            /// </summary>
            public bool Equals(object obj, System.Collections.IEqualityComparer comp)
            {
                if (obj is SnapshotFacet)
                {
                    SnapshotFacet obj2 = (SnapshotFacet)obj;
                    return Equals(obj2, comp);
                }

                return false;
            }

            public bool Equals(SnapshotFacet obj)
            {
                return _tag == obj._tag;
            }

            /// <summary>
            /// Same guard as the structural Equals: a non-SnapshotFacet argument, null included,
            /// gives false.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj is SnapshotFacet)
                {
                    return Equals((SnapshotFacet)obj);
                }

                return false;
            }
        }

        /// <summary>
        /// Closure over a caller-owned list; each call wraps the event as the WbsNodeNameChanged
        /// case of SyntheticEvent and appends it, so the list keeps events in call order and keeps
        /// repeats.
        /// </summary>
        [Serializable]
        internal sealed class AddWbsNodeNameChangedEvent : FSharpFunc<WbsNodeNameChangedEvent, Unit>
        {
            public List<SyntheticEvent> defaultBatchEvents;

            [DebuggerNonUserCode]
            internal AddWbsNodeNameChangedEvent(List<SyntheticEvent> defaultBatchEvents)
            {
                this.defaultBatchEvents = defaultBatchEvents;
            }

            public override Unit Invoke(WbsNodeNameChangedEvent evt)
            {
                defaultBatchEvents.Add(SyntheticEvent.NewWbsNodeNameChanged(evt));
                // F# unit is represented as null in .NET, so null is the normal unit result here.
                return null;
            }
        }

        /// <summary>
        /// Predicate over name-change events. Outside merge mode every event passes. In merge mode
        /// only nodes deeper than 1 pass, so a node at depth 1 is dropped and one at depth 2 is
        /// kept.
        /// </summary>
        [Serializable]
        internal sealed class IsNotMergedProjectNode : FSharpFunc<WbsNodeNameChangedEvent, bool>
        {
            public Types.UnifiedSchedule<Drarotro.Scheduling.Calendars.ProcessedCalendar> unifiedSchedule;
            public bool isInMergeMode;

            [DebuggerNonUserCode]
            internal IsNotMergedProjectNode(Types.UnifiedSchedule<Drarotro.Scheduling.Calendars.ProcessedCalendar> unifiedSchedule, bool isInMergeMode)
            {
                this.unifiedSchedule = unifiedSchedule;
                this.isInMergeMode = isInMergeMode;
            }

            public override bool Invoke(WbsNodeNameChangedEvent evt)
            {
                // Short-circuit order matters: outside merge mode the node array is never read. In
                // merge mode inputDataIndex is used directly as an array index, and an index out
                // of range throws.
                return !isInMergeMode || unifiedSchedule.wbs.nodes.rawArrayUnsafe[evt.inputDataIndex].depth > 1;
            }
        }

        /// <summary>
        /// Predicate that rejects only the event whose inputDataIndex equals the id of the unified
        /// WBS root node; every other node passes.
        /// </summary>
        [Serializable]
        internal sealed class bit : FSharpFunc<WbsNodeNameChangedEvent, bool>
        {
            public Types.UnifiedSchedule<Drarotro.Scheduling.Calendars.ProcessedCalendar> unifiedSchedule;

            [DebuggerNonUserCode]
            internal bit(Types.UnifiedSchedule<Drarotro.Scheduling.Calendars.ProcessedCalendar> unifiedSchedule)
            {
                this.unifiedSchedule = unifiedSchedule;
            }

            public override bool Invoke(WbsNodeNameChangedEvent evt)
            {
                return evt.inputDataIndex != unifiedSchedule.wbs.rootNode.id;
            }
        }

        /// <summary>
        /// Appends (actId, true) to the captured list. RecordActivityRemoved appends (actId, false)
        /// to a list of the same type, so a shared list becomes an ordered add/remove log. Repeated
        /// ids are not merged.
        /// </summary>
        [Serializable]
        internal sealed class RecordActivityAdded : FSharpFunc<int, Unit>
        {
            public List<ValueTuple<int, bool>> actExistenceChanges;

            [DebuggerNonUserCode]
            internal RecordActivityAdded(List<ValueTuple<int, bool>> actExistenceChanges)
            {
                this.actExistenceChanges = actExistenceChanges;
            }

            public override Unit Invoke(int actId)
            {
                actExistenceChanges.Add(new ValueTuple<int, bool>(actId, true));
                return null;
            }
        }

        /// <summary>
        /// Removal counterpart: the same id with false. Reading the list in order gives the latest
        /// state of an id.
        /// </summary>
        [Serializable]
        internal sealed class RecordActivityRemoved : FSharpFunc<int, Unit>
        {
            public List<ValueTuple<int, bool>> actExistenceChanges;

            [DebuggerNonUserCode]
            internal RecordActivityRemoved(List<ValueTuple<int, bool>> actExistenceChanges)
            {
                this.actExistenceChanges = actExistenceChanges;
            }

            public override Unit Invoke(int actId)
            {
                actExistenceChanges.Add(new ValueTuple<int, bool>(actId, false));
                return null;
            }
        }

        /// <summary>
        /// Relationship version of the activity recorder, with the same encoding: true means added.
        /// </summary>
        [Serializable]
        internal sealed class RecordRelationshipAdded : FSharpFunc<int, Unit>
        {
            public List<ValueTuple<int, bool>> relExistenceChanges;

            [DebuggerNonUserCode]
            internal RecordRelationshipAdded(List<ValueTuple<int, bool>> relExistenceChanges)
            {
                this.relExistenceChanges = relExistenceChanges;
            }

            public override Unit Invoke(int relId)
            {
                relExistenceChanges.Add(new ValueTuple<int, bool>(relId, true));
                return null;
            }
        }

        /// <summary>
        /// Appends (relId, false); entries stay in call order next to any added entries in the same
        /// list.
        /// </summary>
        [Serializable]
        internal sealed class RecordRelationshipRemoved : FSharpFunc<int, Unit>
        {
            public List<ValueTuple<int, bool>> relExistenceChanges;

            [DebuggerNonUserCode]
            internal RecordRelationshipRemoved(List<ValueTuple<int, bool>> relExistenceChanges)
            {
                this.relExistenceChanges = relExistenceChanges;
            }

            public override Unit Invoke(int relId)
            {
                relExistenceChanges.Add(new ValueTuple<int, bool>(relId, false));
                return null;
            }
        }

        /// <summary>
        /// Stateless projection from a snapshot to one of its per-item arrays; it captures nothing,
        /// so one static Instance is shared by all callers.
        /// </summary>
        [Serializable]
        internal sealed class GetActivityExists : FSharpFunc<Types.ScheduleSnapshot, UtilFs.Collections.TypedIndexArray<bool>>
        {
            [DebuggerNonUserCode]
            internal GetActivityExists()
            {
            }

            public override UtilFs.Collections.TypedIndexArray<bool> Invoke(Types.ScheduleSnapshot snapshot)
            {
                return snapshot.activityExists;
            }

            /// <summary>
            /// Single shared instance; the class has no fields, so sharing it has no side effects.
            /// </summary>
            internal static readonly GetActivityExists Instance = new DelayCalculation.GetActivityExists();
        }

        /// <summary>
        /// Returns the snapshot's relationshipLag array; stateless like the other getters.
        /// </summary>
        [Serializable]
        internal sealed class GetRelationshipLag : FSharpFunc<Types.ScheduleSnapshot, UtilFs.Collections.TypedIndexArray<int>>
        {
            [DebuggerNonUserCode]
            internal GetRelationshipLag()
            {
            }

            public override UtilFs.Collections.TypedIndexArray<int> Invoke(Types.ScheduleSnapshot snapshot)
            {
                return snapshot.relationshipLag;
            }

            internal static readonly GetRelationshipLag Instance = new DelayCalculation.GetRelationshipLag();
        }

        /// <summary>
        /// Returns the per-item calendar versions of a snapshot.
        /// </summary>
        [Serializable]
        internal sealed class GetCalendarVersion : FSharpFunc<Types.ScheduleSnapshot, UtilFs.Collections.TypedIndexArray<Types.UnifiedCalendarVersion>>
        {
            [DebuggerNonUserCode]
            internal GetCalendarVersion()
            {
            }

            public override UtilFs.Collections.TypedIndexArray<Types.UnifiedCalendarVersion> Invoke(Types.ScheduleSnapshot snapshot)
            {
                return snapshot.calendarVersion;
            }

            internal static readonly GetCalendarVersion Instance = new DelayCalculation.GetCalendarVersion();
        }

        /// <summary>
        /// Returns the snapshot's wbsNodeExists flags.
        /// </summary>
        [Serializable]
        internal sealed class GetWbsNodeExists : FSharpFunc<Types.ScheduleSnapshot, UtilFs.Collections.TypedIndexArray<bool>>
        {
            [DebuggerNonUserCode]
            internal GetWbsNodeExists()
            {
            }

            public override UtilFs.Collections.TypedIndexArray<bool> Invoke(Types.ScheduleSnapshot snapshot)
            {
                return snapshot.wbsNodeExists;
            }

            internal static readonly GetWbsNodeExists Instance = new DelayCalculation.GetWbsNodeExists();
        }

        /// <summary>
        /// Returns wbsNodeName as ints, not strings, so callers compare names by integer value.
        /// </summary>
        [Serializable]
        internal sealed class GetWbsNodeName : FSharpFunc<Types.ScheduleSnapshot, UtilFs.Collections.TypedIndexArray<int>>
        {
            [DebuggerNonUserCode]
            internal GetWbsNodeName()
            {
            }

            public override UtilFs.Collections.TypedIndexArray<int> Invoke(Types.ScheduleSnapshot snapshot)
            {
                return snapshot.wbsNodeName;
            }

            internal static readonly GetWbsNodeName Instance = new DelayCalculation.GetWbsNodeName();
        }

        /// <summary>
        /// Returns the per-activity ActivityType array of a snapshot.
        /// </summary>
        [Serializable]
        internal sealed class GetActivityType : FSharpFunc<Types.ScheduleSnapshot, UtilFs.Collections.TypedIndexArray<Drarotro.ActivityType>>
        {
            [DebuggerNonUserCode]
            internal GetActivityType()
            {
            }

            public override UtilFs.Collections.TypedIndexArray<Drarotro.ActivityType> Invoke(Types.ScheduleSnapshot snapshot)
            {
                return snapshot.activityType;
            }

            internal static readonly GetActivityType Instance = new DelayCalculation.GetActivityType();
        }

        /// <summary>
        /// Returns the per-activity constraint array.
        /// </summary>
        [Serializable]
        internal sealed class GetActivityConstraint : FSharpFunc<Types.ScheduleSnapshot, UtilFs.Collections.TypedIndexArray<Drarotro.ActivityConstraint>>
        {
            [DebuggerNonUserCode]
            internal GetActivityConstraint()
            {
            }

            public override UtilFs.Collections.TypedIndexArray<Drarotro.ActivityConstraint> Invoke(Types.ScheduleSnapshot snapshot)
            {
                return snapshot.activityConstraint;
            }

            internal static readonly GetActivityConstraint Instance = new DelayCalculation.GetActivityConstraint();
        }

        /// <summary>
        /// Returns the remaining-duration ints per activity.
        /// </summary>
        [Serializable]
        internal sealed class GetActivityRemainingDuration : FSharpFunc<Types.ScheduleSnapshot, UtilFs.Collections.TypedIndexArray<int>>
        {
            [DebuggerNonUserCode]
            internal GetActivityRemainingDuration()
            {
            }

            public override UtilFs.Collections.TypedIndexArray<int> Invoke(Types.ScheduleSnapshot snapshot)
            {
                return snapshot.activityRemainingDuration;
            }

            internal static readonly GetActivityRemainingDuration Instance = new DelayCalculation.GetActivityRemainingDuration();
        }

        /// <summary>
        /// Returns the actual-start ints; SetInProgressActsAtPeriodStart below reads this same
        /// field directly.
        /// </summary>
        [Serializable]
        internal sealed class GetActivityActualStart : FSharpFunc<Types.ScheduleSnapshot, UtilFs.Collections.TypedIndexArray<int>>
        {
            [DebuggerNonUserCode]
            internal GetActivityActualStart()
            {
            }

            public override UtilFs.Collections.TypedIndexArray<int> Invoke(Types.ScheduleSnapshot snapshot)
            {
                return snapshot.activityActualStart;
            }

            internal static readonly GetActivityActualStart Instance = new DelayCalculation.GetActivityActualStart();
        }

        /// <summary>
        /// Returns the actual-finish ints, read in step with the actual starts elsewhere in this
        /// file.
        /// </summary>
        [Serializable]
        internal sealed class GetActivityActualFinish : FSharpFunc<Types.ScheduleSnapshot, UtilFs.Collections.TypedIndexArray<int>>
        {
            [DebuggerNonUserCode]
            internal GetActivityActualFinish()
            {
            }

            public override UtilFs.Collections.TypedIndexArray<int> Invoke(Types.ScheduleSnapshot snapshot)
            {
                return snapshot.activityActualFinish;
            }

            internal static readonly GetActivityActualFinish Instance = new DelayCalculation.GetActivityActualFinish();
        }

        /// <summary>
        /// Returns each activity's WBS node as an int.
        /// </summary>
        [Serializable]
        internal sealed class GetActivityWbsNode : FSharpFunc<Types.ScheduleSnapshot, UtilFs.Collections.TypedIndexArray<int>>
        {
            [DebuggerNonUserCode]
            internal GetActivityWbsNode()
            {
            }

            public override UtilFs.Collections.TypedIndexArray<int> Invoke(Types.ScheduleSnapshot snapshot)
            {
                return snapshot.activityWbsNode;
            }

            internal static readonly GetActivityWbsNode Instance = new DelayCalculation.GetActivityWbsNode();
        }

        /// <summary>
        /// Returns activity names as ints, in the same way as the WBS node names.
        /// </summary>
        [Serializable]
        internal sealed class GetActivityName : FSharpFunc<Types.ScheduleSnapshot, UtilFs.Collections.TypedIndexArray<int>>
        {
            [DebuggerNonUserCode]
            internal GetActivityName()
            {
            }

            public override UtilFs.Collections.TypedIndexArray<int> Invoke(Types.ScheduleSnapshot snapshot)
            {
                return snapshot.activityName;
            }

            internal static readonly GetActivityName Instance = new DelayCalculation.GetActivityName();
        }

        /// <summary>
        /// Returns the relationshipExists flags of a snapshot.
        /// </summary>
        [Serializable]
        internal sealed class GetRelationshipExists : FSharpFunc<Types.ScheduleSnapshot, UtilFs.Collections.TypedIndexArray<bool>>
        {
            [DebuggerNonUserCode]
            internal GetRelationshipExists()
            {
            }

            public override UtilFs.Collections.TypedIndexArray<bool> Invoke(Types.ScheduleSnapshot snapshot)
            {
                return snapshot.relationshipExists;
            }

            internal static readonly GetRelationshipExists Instance = new DelayCalculation.GetRelationshipExists();
        }

        /// <summary>
        /// Returns the activityXerIds ints of a snapshot.
        /// </summary>
        [Serializable]
        internal sealed class GetActivityXerIds : FSharpFunc<Types.ScheduleSnapshot, UtilFs.Collections.TypedIndexArray<int>>
        {
            [DebuggerNonUserCode]
            internal GetActivityXerIds()
            {
            }

            public override UtilFs.Collections.TypedIndexArray<int> Invoke(Types.ScheduleSnapshot snapshot)
            {
                return snapshot.activityXerIds;
            }

            internal static readonly GetActivityXerIds Instance = new DelayCalculation.GetActivityXerIds();
        }

        /// <summary>
        /// Maps an improperly changed actual-start event to its activity id, so event collections
        /// can be turned into id lists.
        /// </summary>
        [Serializable]
        internal sealed class ImproperActualStartActId : FSharpFunc<ActualStartImproperlyChangedEvent, int>
        {
            [DebuggerNonUserCode]
            internal ImproperActualStartActId()
            {
            }

            public override int Invoke(ActualStartImproperlyChangedEvent evt)
            {
                return evt.actId;
            }

            internal static readonly ImproperActualStartActId Instance = new DelayCalculation.ImproperActualStartActId();
        }

        /// <summary>
        /// Actual-finish counterpart, also returning evt.actId.
        /// </summary>
        [Serializable]
        internal sealed class ImproperActualFinishActId : FSharpFunc<ActualFinishImproperlyChangedEvent, int>
        {
            [DebuggerNonUserCode]
            internal ImproperActualFinishActId()
            {
            }

            public override int Invoke(ActualFinishImproperlyChangedEvent evt)
            {
                return evt.actId;
            }

            internal static readonly ImproperActualFinishActId Instance = new DelayCalculation.ImproperActualFinishActId();
        }

        /// <summary>
        /// Transforms a CustomizedDiff by replacing one array with the activities that, in the
        /// "before" snapshot, have an actual start but no actual finish. Every other field is
        /// carried over unchanged.
        /// </summary>
        [Serializable]
        internal sealed class SetInProgressActsAtPeriodStart : FSharpFunc<Customization.CustomizedDiff, Customization.CustomizedDiff>
        {
            public StructureAnalyzedDataset dataset;

            [DebuggerNonUserCode]
            internal SetInProgressActsAtPeriodStart(StructureAnalyzedDataset dataset)
            {
                this.dataset = dataset;
            }

            public override Customization.CustomizedDiff Invoke(Customization.CustomizedDiff diff)
            {
                List<int> actsWithChange = new List<int>();
                // The project id of diff.before is used directly as an index into the unified
                // snapshots.
                Types.ScheduleSnapshot snapshot = dataset.unified.snapshots.rawArrayUnsafe[diff.before.projectId];
                // The bound comes from the actual-start array, and the finish array is read at the
                // same indices, so it must be at least as long.
                int lastIndex = snapshot.activityActualStart.rawArrayUnsafe.Length - 1;
                for (int index = 0; index <= lastIndex; index++)
                {
                    // int.MaxValue serves as the "no date" marker. Start 40 with finish MaxValue
                    // is kept; start 40 with finish 55 is not, and neither is start MaxValue.
                    if (snapshot.activityActualStart.rawArrayUnsafe[index] < int.MaxValue
                        && snapshot.activityActualFinish.rawArrayUnsafe[index] == int.MaxValue)
                    {
                        // The loop ascends, so the collected indices come out sorted with no
                        // repeats.
                        actsWithChange.Add(index);
                    }
                }
                // A new diff is built and the input is left untouched. Only the eleventh argument,
                // between irregularFutureActualFinishes and syntheticBatches, gets the new array.
                return new Customization.CustomizedDiff(
                    diff.id,
                    diff.before,
                    diff.after,
                    diff.beforeStructure,
                    diff.actualStarts,
                    diff.actualFinishes,
                    diff.irregularPastActualStarts,
                    diff.irregularPastActualFinishes,
                    diff.irregularFutureActualStarts,
                    diff.irregularFutureActualFinishes,
                    actsWithChange.ToArray(),
                    diff.syntheticBatches,
                    diff.actsWithActualStartRevisions,
                    diff.actsWithActualFinishRevisions);
            }
        }

        /// <summary>
        /// Maps a WBS node id to its group through the captured structure's wbsGroups. The id is an
        /// array index and must be in range.
        /// </summary>
        [Serializable]
        internal sealed class GetWbsNodeGroup : FSharpFunc<int, int>
        {
            public ScheduleStructure.StructureCloneSet structure;

            [DebuggerNonUserCode]
            internal GetWbsNodeGroup(ScheduleStructure.StructureCloneSet structure)
            {
                this.structure = structure;
            }

            public override int Invoke(int id)
            {
                return structure.wbsGroups.rawArrayUnsafe[id];
            }
        }

        /// <summary>
        /// Does the same wbsGroups lookup as GetWbsNodeGroup, as a separate closure with its own
        /// captured structure.
        /// </summary>
        [Serializable]
        internal sealed class GetWbsNodeGroup2 : FSharpFunc<int, int>
        {
            public ScheduleStructure.StructureCloneSet structure;

            [DebuggerNonUserCode]
            internal GetWbsNodeGroup2(ScheduleStructure.StructureCloneSet structure)
            {
                this.structure = structure;
            }

            public override int Invoke(int id)
            {
                return structure.wbsGroups.rawArrayUnsafe[id];
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed partial class WbsOutputs : IEquatable<WbsOutputs>, System.Collections.IStructuralEquatable
        {
            /// <summary>
            /// Workday-based starts held in a typed index array; ChildrenFinishInWorkdays below has
            /// the same shape.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal UtilFs.Collections.TypedIndexArray<int> ChildrenStartInWorkdays;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal UtilFs.Collections.TypedIndexArray<int> ChildrenFinishInWorkdays;
            /// <summary>
            /// The Current pair holds a second start/finish set of the same shape as the first
            /// pair.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal UtilFs.Collections.TypedIndexArray<int> ChildrenStartInWorkdaysCurrent;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal UtilFs.Collections.TypedIndexArray<int> ChildrenFinishInWorkdaysCurrent;
            /// <summary>
            /// One list of CriticalInterval per array index.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal UtilFs.Collections.TypedIndexArray<List<CriticalInterval>> CriticalIntervalLists;
            /// <summary>
            /// A single list at project level, alongside the per-index lists above.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal List<CriticalInterval> ProjectCriticalIntervals;
        }
    }
}
