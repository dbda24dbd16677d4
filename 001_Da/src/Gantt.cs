/*
 * Models Gantt chart rows and relationship-table columns as closed sets of cases, and maps row ids
 * to row descriptions. GanttDataRepository.GetRowData turns a row id into either an ActivityRow or
 * a WbsRow. With isUsingWbs set, it reads the node stored for that row in the unification tree's
 * row directory; otherwise the row id itself is the activity index. RelationshipsTableColumn has
 * three cases, and its ordering, equality and hashing all look at a case tag first (Relationship
 * 0, PredecessorActivity 1, SuccessorActivity 2) and only then at the payload of the matching
 * case. WbsNodeNameGetter is a shared F# function object that reads a unified WBS node's code.
 */
using Da.Shared;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using static Da.Gantt;

namespace Da {

    public static partial class Gantt {
        
        public abstract partial class GanttRowData : IEquatable<GanttRowData>, IStructuralEquatable, IComparable<GanttRowData>, IComparable, IStructuralComparable {
            
            /// <summary>
            /// Row case for an activity. GetRowData fills Item1 with the activity index. Item2
            /// holds the WBS node index when WBS grouping is on, or ValueNone when it is off, so
            /// callers must check Item2 before using it. The debugger shows this case through
            /// __DebugDisplay and ActivityRowDebugView rather than through its raw fields.
            /// </summary>
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(GanttRowData.ActivityRowDebugView))]
            [SpecialName]
            [Serializable]
            public class ActivityRow : GanttRowData {

                /// <summary>
                /// Backing value for Item1, hidden from the debugger because ActivityRowDebugView
                /// exposes the same value through its own property.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item1;

                /// <summary>
                /// Backing value for Item2. FSharpValueOption is a struct, so a row without a WBS
                /// index needs no extra allocation for the missing value.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FSharpValueOption<int> item2;

                /// <summary>
                /// The DynamicDependency keeps the fields and properties of GanttRowData from being
                /// trimmed whenever this constructor is kept, so reflection-based printing and
                /// debugging still find them. The constructor is internal, so code outside the
                /// assembly cannot call it directly.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GanttRowData))]
                [DebuggerNonUserCode]
                internal ActivityRow(int item1, FSharpValueOption<int> item2) {
                    this.item1 = item1;
                    this.item2 = item2;
                }

                /// <summary>
                /// The two numbers give the union case index (0, this ActivityRow case) and the
                /// field position (0) inside that case; F# reflection reads them to match
                /// properties to case fields.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [DebuggerNonUserCode]
                public int Item1 {
                    [DebuggerNonUserCode]
                    get {
                        return item1;
                    }
                }

                /// <summary>
                /// Field position 1 of case 0; in GetRowData it is ValueSome with the WBS node
                /// index only when WBS mode is on.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
                [DebuggerNonUserCode]
                public FSharpValueOption<int> Item2 {
                    [DebuggerNonUserCode]
                    get {
                        return item2;
                    }
                }
            }

            /// <summary>
            /// Row case for a WBS node that carries no activity. GetRowData produces it only in WBS
            /// mode, when the directory entry's activity index holds the int.MinValue marker; Item
            /// is then that entry's WBS index.
            /// </summary>
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(GanttRowData.WbsRowDebugView))]
            [SpecialName]
            [Serializable]
            public class WbsRow : GanttRowData {

                /// <summary>
                /// Backing value for Item, hidden in the debugger so that WbsRowDebugView's
                /// property is shown instead.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item;

                /// <summary>
                /// Keeps GanttRowData's fields and properties from trimming whenever this
                /// constructor survives; internal, so outside the assembly the case is obtained
                /// through the GanttRowData factories.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GanttRowData))]
                [DebuggerNonUserCode]
                internal WbsRow(int item) {
                    this.item = item;
                }

                /// <summary>
                /// Case index 1, field 0: the single payload of the WbsRow case.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [DebuggerNonUserCode]
                public int Item {
                    [DebuggerNonUserCode]
                    get {
                        return item;
                    }
                }
            }
            
            /// <summary>
            /// Debugger proxy named by ActivityRow's DebuggerTypeProxy attribute. The debugger
            /// constructs it with the inspected row and shows its properties in place of the row's
            /// own members. It reads the row's internal fields directly rather than going through
            /// the public properties.
            /// </summary>
            [SpecialName]
            internal class ActivityRowDebugView {
                /// <summary>
                /// The row being inspected, hidden so that only Item1 and Item2 appear in the
                /// debugger window.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal GanttRowData.ActivityRow _obj;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GanttRowData))]
                [DebuggerNonUserCode]
                public ActivityRowDebugView(GanttRowData.ActivityRow obj) {
                    _obj = obj;
                }

                /// <summary>
                /// Carries the same case and field mapping as ActivityRow.Item1, so the proxy lists
                /// the value in the same position as the case field.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [DebuggerNonUserCode]
                public int Item1 {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item1;
                    }
                }
                
                [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
                [DebuggerNonUserCode]
                public FSharpValueOption<int> Item2 {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item2;
                    }
                }
            }
            
            /// <summary>
            /// Debugger proxy for WbsRow, built by the debugger with the inspected row; it exposes
            /// only the single Item value.
            /// </summary>
            [SpecialName]
            internal class WbsRowDebugView {
                /// <summary>
                /// The row being inspected, hidden so that only Item appears in the debugger
                /// window.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal GanttRowData.WbsRow _obj;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GanttRowData))]
                [DebuggerNonUserCode]
                public WbsRowDebugView(GanttRowData.WbsRow obj) {
                    _obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [DebuggerNonUserCode]
                public int Item {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item;
                    }
                }
            }
        }
        
        /// <summary>
        /// Answers row lookups for the Gantt view. GetRowData reads only isUsingWbs and
        /// wbsUnificationTree; the other fields hold state that GetRowData never touches.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.ObjectType)]
        public class GanttDataRepository : IGanttDataRepository {

            /// <summary>
            /// Consulted by GetRowData only when isUsingWbs is true; its rowDirectory is indexed by
            /// row id and yields the node for that row.
            /// </summary>
            internal Gantt.GanttWbsActivityUnificationTree wbsUnificationTree;

            internal UtilFs.Collections.TypedIndexArray<List<CriticalInterval>> wbsDrivingPathRenderBuffers;

            internal DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache;

            internal int emptyLaneShadingProgfileIdx;

            internal List<bool> boolBuffer;

            internal List<RowGeometry> geomBuffer;

            internal List<RowBasicGeometry> geomBasicBuffer;

            internal List<TableCell> tableCellBuffer;

            internal List<CriticalInterval> emptyCriticalIntervals;

            internal Stack<RowGeometry> geomPool;

            internal FSharpDelegateEvent<Action<IReadOnlyList<TableCell>>> evt;

            internal FSharpValueOption<DelayCalculation.PartitionedDataset> partitionedDataset;

            internal FSharpValueOption<Simulation.SimulationPtr> simEventPtr;

            /// <summary>
            /// Chooses how row ids are read. True means each row id indexes the tree's row
            /// directory. False means a row id is directly an activity index, and GetRowData then
            /// never returns a WbsRow.
            /// </summary>
            internal bool isUsingWbs;
            
            /// <summary>
            /// Worked cases in WBS mode: a directory entry with activityIdx 7 and wbsIdx 3 yields
            /// ActivityRow(7, ValueSome 3), and an entry with activityIdx int.MinValue and wbsIdx 3
            /// yields WbsRow(3). With WBS mode off, row id 5 yields ActivityRow(5, ValueNone).
            /// </summary>
            public GanttRowData GetRowData(int rowId) {
                if (isUsingWbs) {
                    // rowId must lie inside the row directory; this method makes no range check of
                    // its own before indexing the raw array.
                    ActivityOrWbsNode node = wbsUnificationTree.rowDirectory.rawArrayUnsafe[rowId];
                    // An activityIdx of int.MinValue marks a node that stands for a WBS element
                    // alone. Any other value is an activity placed under the node's wbsIdx.
                    if (node.activityIdx != int.MinValue) {
                        return Gantt.GanttRowData.NewActivityRow(node.activityIdx, FSharpValueOption<int>.NewValueSome(node.wbsIdx));
                    } else {
                        return GanttRowData.NewWbsRow(node.wbsIdx);
                    }
                } else {
                    // Without WBS grouping, the row id is taken as the activity index and there is
                    // no WBS node to attach, so Item2 is ValueNone.
                    return Gantt.GanttRowData.NewActivityRow(rowId * 1, FSharpValueOption<int>.ValueNone);
                }
            }
        }
        
        /// <summary>
        /// Stateless F# function object that maps a unified WBS node to its code string, returning
        /// the field exactly as stored. Because it holds no state, the single static Instance can
        /// be shared by every caller instead of allocating new closures.
        /// </summary>
        [Serializable]
        internal sealed class WbsNodeNameGetter : FSharpFunc<Types.UnifiedWbsNode, string> {

            [DebuggerNonUserCode]
            internal WbsNodeNameGetter() {
            }
            
            public override string Invoke(Types.UnifiedWbsNode n) {
                return n.code;
            }

            internal static readonly Gantt.WbsNodeNameGetter Instance = new Gantt.WbsNodeNameGetter();
        }

        [CompilationMapping(SourceConstructFlags.SumType)]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Serializable]
        public abstract partial class RelationshipsTableColumn : IEquatable<RelationshipsTableColumn>, IStructuralEquatable, IComparable<RelationshipsTableColumn>, IComparable, IStructuralComparable {
            
            /// <summary>
            /// Constructor of the union base. It is internal, so code outside the assembly cannot
            /// derive new cases and must use NewRelationship, NewPredecessorActivity or
            /// NewSuccessorActivity. The DynamicDependency keeps fields, nested case types and
            /// properties from trimming, so reflection over the cases still works.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RelationshipsTableColumn))]
            [DebuggerNonUserCode]
            internal RelationshipsTableColumn() {
            }
            
            /// <summary>
            /// Case 0 factory; it wraps a RelationshipColumnKind, and Tag reports 0 for the result.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            [DebuggerNonUserCode]
            public static RelationshipsTableColumn NewRelationship(RelationshipColumnKind item) {
                return new RelationshipsTableColumn.Relationship(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsRelationship {
                [DebuggerNonUserCode]
                get {
                    return this is RelationshipsTableColumn.Relationship;
                }
            }

            /// <summary>
            /// Case 1 factory. It wraps an ActivityColumnKind, which is the same payload type as
            /// case 2, so only the case itself tells a predecessor column from a successor column.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            [DebuggerNonUserCode]
            public static RelationshipsTableColumn NewPredecessorActivity(ActivityColumnKind item) {
                return new RelationshipsTableColumn.PredecessorActivity(item);
            }
            
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsPredecessorActivity {
                [DebuggerNonUserCode]
                get {
                    return this is RelationshipsTableColumn.PredecessorActivity;
                }
            }

            /// <summary>
            /// Case 2 factory; Tag reports 2 for the result, which places these columns last in the
            /// ordering.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            [DebuggerNonUserCode]
            public static RelationshipsTableColumn NewSuccessorActivity(ActivityColumnKind item) {
                return new RelationshipsTableColumn.SuccessorActivity(item);
            }
            
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsSuccessorActivity {
                [DebuggerNonUserCode]
                get {
                    return this is RelationshipsTableColumn.SuccessorActivity;
                }
            }
            
            /// <summary>
            /// Derived by type tests with Relationship as the fallback: SuccessorActivity gives 2,
            /// PredecessorActivity gives 1, and anything else gives 0. The comparison and equality
            /// methods below repeat the same tests inline, so any change to the case numbering must
            /// be made in all of them.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag {
                [DebuggerNonUserCode]
                get {
                    return (this is RelationshipsTableColumn.SuccessorActivity) ? 2 : ((this is RelationshipsTableColumn.PredecessorActivity) ? 1 : 0);
                }
            }

            /// <summary>
            /// Text for the DebuggerDisplay attribute, produced by F# structured formatting with
            /// the %+0.8A format on this value.
            /// </summary>
            [SpecialName]
            [DebuggerNonUserCode]
            internal object __DebugDisplay() {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<RelationshipsTableColumn, string>>(new PrintfFormat<FSharpFunc<RelationshipsTableColumn, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }
            
            /// <summary>
            /// Uses F# %A structured printing, so the text shows the case name together with its
            /// payload.
            /// </summary>
            public override string ToString() {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<RelationshipsTableColumn, string>>(new PrintfFormat<FSharpFunc<RelationshipsTableColumn, string>, Unit, string, string, RelationshipsTableColumn>("%+A")).Invoke(this);
            }
            
            /// <summary>
            /// Orders by case first and by payload second, so any Relationship column sorts before
            /// any PredecessorActivity, which sorts before any SuccessorActivity. For example,
            /// comparing Relationship against SuccessorActivity gives tags 0 and 2 and returns 0 -
            /// 2 = -2. Callers should rely only on the sign.
            /// </summary>
            public int CompareTo(RelationshipsTableColumn? obj) {
                if (this == null) {
                    return (obj != null ? -1 : 0);
                }

                // A null argument sorts before this instance.
                if (obj == null) {
                    return 1;
                }

                int tagi;
                object obi = this;
                if (obi is RelationshipsTableColumn.SuccessorActivity) {
                    tagi = 2;
                } else if (obi is RelationshipsTableColumn.PredecessorActivity) {
                    tagi = 1;
                } else {
                    tagi = 0;
                }

                int tagj;
                object obj2 = obj;
                if (obj2 is RelationshipsTableColumn.SuccessorActivity) {
                    tagj = 2;
                } else if (obj2 is RelationshipsTableColumn.PredecessorActivity) {
                    tagj = 1;
                } else {
                    tagj = 0;
                }

                // When the cases differ, the case order alone decides the result. Payloads are
                // compared only when both sides are the same case, which is what makes the casts
                // of obj below valid.
                if (tagi != tagj) {
                    return tagi - tagj;
                }

                switch (this) {
                case RelationshipsTableColumn.Relationship relationship: {
                    RelationshipsTableColumn.Relationship relationship2 = (RelationshipsTableColumn.Relationship)(object)obj;
                    // Payloads are compared with the F# generic comparer, because this overload
                    // receives no comparer of its own.
                    IComparer genericComparer = LanguagePrimitives.GenericComparer;
                    RelationshipColumnKind item = relationship.item;
                    RelationshipColumnKind item2 = relationship2.item;
                    return item.CompareTo(item2, genericComparer);
                }
                case RelationshipsTableColumn.PredecessorActivity predecessorActivity: {
                    RelationshipsTableColumn.PredecessorActivity predecessorActivity3 = (RelationshipsTableColumn.PredecessorActivity)(object)obj;
                    IComparer genericComparer2 = LanguagePrimitives.GenericComparer;
                    ActivityColumnKind item3 = predecessorActivity.item;
                    ActivityColumnKind item4 = predecessorActivity3.item;
                    return item3.CompareTo(item4, genericComparer2);
                }
                // With the first two cases handled, this branch treats both sides as
                // SuccessorActivity and compares their column kinds.
                default: {
                    RelationshipsTableColumn.SuccessorActivity successorActivity = (RelationshipsTableColumn.SuccessorActivity)this;
                    RelationshipsTableColumn.SuccessorActivity successorActivity2 = (RelationshipsTableColumn.SuccessorActivity)(object)obj;
                    IComparer genericComparer3 = LanguagePrimitives.GenericComparer;
                    ActivityColumnKind item5 = successorActivity.item;
                    ActivityColumnKind item6 = successorActivity2.item;
                    return item5.CompareTo(item6, genericComparer3);
                }
            }
            }
            
            /// <summary>
            /// Non-generic entry point. The explicit cast throws InvalidCastException for an object
            /// of another type, while null passes through and makes this instance sort after it.
            /// </summary>
            public int CompareTo(object obj) {
                return CompareTo((RelationshipsTableColumn)obj);
            }
            
            /// <summary>
            /// Uses the same case-then-payload ordering as the typed CompareTo, but compares
            /// payloads with the supplied comparer, so structural comparison can pass a custom
            /// IComparer down to the column kinds.
            /// </summary>
            public int CompareTo(object obj, IComparer comp) {
                RelationshipsTableColumn obj2 = (RelationshipsTableColumn)obj;
                if (this == null) {
                    return ((obj2 != null) ? -1 : 0);
                }
                if (((RelationshipsTableColumn)obj) == null) {
                    return 1;
                }
                int tagi;
                object obi = this;
                if (obi is RelationshipsTableColumn.SuccessorActivity) {
                    tagi = 2;
                } else if (obi is RelationshipsTableColumn.PredecessorActivity) {
                    tagi = 1;
                } else {
                    tagi = 0;
                }

                int tagj;
                object obj3 = obj2;
                if (obj3 is RelationshipsTableColumn.SuccessorActivity) {
                    tagj = 2;
                } else if (obj3 is RelationshipsTableColumn.PredecessorActivity) {
                    tagj = 1;
                } else {
                    tagj = 0;
                }

                // Same tag rule as above: equal cases go on to compare payloads, and otherwise the
                // tag difference is returned.
                if (tagi == tagj) {
                    switch (this) {
                        case RelationshipsTableColumn.Relationship relationship: {
                            RelationshipsTableColumn.Relationship relationship2 = (RelationshipsTableColumn.Relationship)obj2;
                            RelationshipColumnKind item = relationship.item;
                            RelationshipColumnKind item2 = relationship2.item;
                            return item.CompareTo(item2, comp);
                        }
                        case RelationshipsTableColumn.PredecessorActivity predecessorActivity: {
                            RelationshipsTableColumn.PredecessorActivity predecessorActivity3 = (RelationshipsTableColumn.PredecessorActivity)obj2;
                            ActivityColumnKind item3 = predecessorActivity.item;
                            ActivityColumnKind item4 = predecessorActivity3.item;
                            return item3.CompareTo(item4, comp);
                        }
                        default: {
                            RelationshipsTableColumn.SuccessorActivity successorActivity = (RelationshipsTableColumn.SuccessorActivity)this;
                            RelationshipsTableColumn.SuccessorActivity successorActivity2 = (RelationshipsTableColumn.SuccessorActivity)obj2;
                            ActivityColumnKind item5 = successorActivity.item;
                            ActivityColumnKind item6 = successorActivity2.item;
                            return item5.CompareTo(item6, comp);
                        }
                    }
                } else {
                    return tagi - tagj;
                }
            }
            
            /// <summary>
            /// Mixes the case tag into the payload hash, so equal payloads under different cases
            /// tend to hash apart. The tag term (tag &lt;&lt; 6) + (tag &gt;&gt; 2) is 0, 64 and
            /// 128 for tags 0, 1 and 2. For example, a PredecessorActivity whose payload hashes to
            /// 10 gives -1640531527 + 10 + 64 = -1640531453; any overflow wraps, since the
            /// arithmetic is unchecked.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                if (this != null) {
                    int num = 0;
                    switch (this) {
                        case RelationshipsTableColumn.Relationship relationship: {
                            RelationshipsTableColumn.Relationship relationship2 = (RelationshipsTableColumn.Relationship)this;
                            num = 0;
                            int num2 = -1640531527;
                            RelationshipColumnKind item = relationship2.item;
                            return num2 + (item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        }
                        case RelationshipsTableColumn.PredecessorActivity predecessorActivity: {
                            RelationshipsTableColumn.PredecessorActivity predecessorActivity2 = (RelationshipsTableColumn.PredecessorActivity)this;
                            num = 1;
                            int num3 = -1640531527;
                            ActivityColumnKind item2 = predecessorActivity2.item;
                            return num3 + (item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        }
                        default: {
                            RelationshipsTableColumn.SuccessorActivity successorActivity = (RelationshipsTableColumn.SuccessorActivity)this;
                            num = 2;
                            int num4 = -1640531527;
                            ActivityColumnKind item2 = successorActivity.item;
                            return num4 + (item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        }
                    }
                } else {
                    return 0;
                }
            }
            
            /// <summary>
            /// Hashes through the F# generic equality comparer. The override is sealed, so no case
            /// class can replace it.
            /// </summary>
            public sealed override int GetHashCode() {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            
            /// <summary>
            /// Two columns are equal only when both are the same case and their payloads are equal
            /// under comp. A different case returns false without looking at the payloads.
            /// </summary>
            public bool Equals(RelationshipsTableColumn obj, IEqualityComparer comp) {
                if (this == null) {
                    return obj == null;
                }

                if (obj == null) {
                    return false;
                }

                int tagi;
                object obi = this;
                if (obi is RelationshipsTableColumn.SuccessorActivity) {
                    tagi = 2;
                } else if (obi is RelationshipsTableColumn.PredecessorActivity) {
                    tagi = 1;
                } else {
                    tagi = 0;
                }

                int tagj;
                object obj2 = obj;
                if (obj2 is RelationshipsTableColumn.SuccessorActivity) {
                    tagj = 2;
                } else if (obj2 is RelationshipsTableColumn.PredecessorActivity) {
                    tagj = 1;
                } else {
                    tagj = 0;
                }

                if (tagi != tagj) {
                    return false;
                }

                switch (this) {
                    case RelationshipsTableColumn.Relationship relationship: {
                        RelationshipsTableColumn.Relationship relationship2 = (RelationshipsTableColumn.Relationship)obj;
                        RelationshipColumnKind item = relationship.item;
                        RelationshipColumnKind item2 = relationship2.item;
                        return item.Equals(item2, comp);
                    }
                    case RelationshipsTableColumn.PredecessorActivity predecessorActivity: {
                        RelationshipsTableColumn.PredecessorActivity predecessorActivity3 = (RelationshipsTableColumn.PredecessorActivity)obj;
                        ActivityColumnKind item3 = predecessorActivity.item;
                        ActivityColumnKind item4 = predecessorActivity3.item;
                        return item3.Equals(item4, comp);
                    }
                    default: {
                        RelationshipsTableColumn.SuccessorActivity successorActivity = (RelationshipsTableColumn.SuccessorActivity)this;
                        RelationshipsTableColumn.SuccessorActivity successorActivity2 = (RelationshipsTableColumn.SuccessorActivity)obj;
                        ActivityColumnKind item5 = successorActivity.item;
                        ActivityColumnKind item6 = successorActivity2.item;
                        return item5.Equals(item6, comp);
                    }
                }
            }
            
            /// <summary>
            /// Objects of any other type, and null, are unequal: the as cast yields null for them,
            /// so false is returned.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) {
                RelationshipsTableColumn obj2 = this;
                RelationshipsTableColumn obj3 = obj as RelationshipsTableColumn;
                if (obj3 != null) {
                    RelationshipsTableColumn other = obj3;
                    return obj2.Equals(other, comp);
                }
                return false;
            }
            
            /// <summary>
            /// Follows the same case-then-payload rules as the comparer-taking overload, but each
            /// payload is compared with its own Equals.
            /// </summary>
            public bool Equals(RelationshipsTableColumn? obj) {
                if (this == null) {
                    return obj == null;
                }

                if (obj == null) {
                    return false;
                }

                int tagi;
                object obi = this;
                if (obi is RelationshipsTableColumn.SuccessorActivity) {
                    tagi = 2;
                } else if (obi is RelationshipsTableColumn.PredecessorActivity) {
                    tagi = 1;
                } else {
                    tagi = 0;
                }

                int tagj;
                object obj2 = obj;
                if (obj2 is RelationshipsTableColumn.SuccessorActivity) {
                    tagj = 2;
                } else if (obj2 is RelationshipsTableColumn.PredecessorActivity) {
                    tagj = 1;
                } else {
                    tagj = 0;
                }

                if (tagi != tagj) {
                    return false;
                }

                switch (this) {
                    case RelationshipsTableColumn.Relationship relationship: {
                        RelationshipsTableColumn.Relationship relationship2 = (RelationshipsTableColumn.Relationship)obj;
                        RelationshipColumnKind item = relationship.item;
                        return item.Equals(relationship2.item);
                    }
                    case RelationshipsTableColumn.PredecessorActivity predecessorActivity: {
                        RelationshipsTableColumn.PredecessorActivity predecessorActivity2 = (RelationshipsTableColumn.PredecessorActivity)obj;
                        ActivityColumnKind item2 = predecessorActivity.item;
                        return item2.Equals(predecessorActivity2.item);
                    }
                    default: {
                        RelationshipsTableColumn.SuccessorActivity successorActivity = (RelationshipsTableColumn.SuccessorActivity)this;
                        RelationshipsTableColumn.SuccessorActivity successorActivity2 = (RelationshipsTableColumn.SuccessorActivity)obj;
                        ActivityColumnKind item2 = successorActivity.item;
                        return item2.Equals(successorActivity2.item);
                    }
                }
            }
            
            /// <summary>
            /// Sealed override that routes through the typed Equals; the as cast turns an object of
            /// another type into null, which yields false.
            /// </summary>
            public sealed override bool Equals(object obj) {
                return Equals(obj as RelationshipsTableColumn);
            }
        }
    }
}
