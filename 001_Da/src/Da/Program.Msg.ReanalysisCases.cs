/*
 * Declares a group of Msg subclasses, each a message case that carries a fixed set of payload
 * values, along with debugger proxy classes for several other cases. Each constructor here passes
 * an integer case tag to the Msg base constructor and stores its arguments in readonly fields,
 * which read-only properties expose unchanged. The FSharp.Core CompilationMapping attribute on
 * each property records that tag and the zero-based position of the value within its case, so F#
 * reflection can find a case's values in order. A proxy holds one case instance and shows that
 * case's internal fields when a debugger inspects it. No static state is shared, and an instance's
 * fields cannot be reassigned after construction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Da.Shared;
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class Program
    {
        public partial class Msg : IEquatable<Msg>, IStructuralEquatable
        {
            public partial class UpdateGanttColumns : Msg
            {
                /// <summary>
                /// Tag 62, position 0. The getter hands out the stored array reference itself, so a
                /// caller writing into the returned array changes what this message holds.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 62, 0)]
                [DebuggerNonUserCode]
                public global::Da.Shared.GanttColumn[] Item => this.item;
            }

            /// <summary>
            /// The debugger shows this case through its named proxy type and summarizes it with the
            /// string returned by __DebugDisplay; the nq specifier prints that string without
            /// surrounding quotes.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(ReanalysisCompletedAfterTargetChangedDebugTypeProxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class ReanalysisCompletedAfterTargetChanged : Msg
            {
                /// <summary>
                /// Hidden from the debugger because Item and the proxy already show it. It is
                /// internal rather than private so proxy classes in the same assembly can read it
                /// directly.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly DelayCalculation.PartitionedDataset item;

                /// <summary>
                /// If trimming keeps this constructor, DynamicDependency makes the trimmer also
                /// keep every public and non-public field and property of Msg, so reflection over
                /// the union still finds its members.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                [DebuggerNonUserCode]
                internal ReanalysisCompletedAfterTargetChanged(DelayCalculation.PartitionedDataset item)
                :
                    base(63)
                {
                    // The base constructor has already received tag 63, which sets this case apart
                    // from the sibling reanalysis cases that carry the same PartitionedDataset
                    // payload type.
                    this.item = item;
                }

                /// <summary>
                /// Tag 63, position 0. It matches the number passed to the base constructor, so
                /// reflection pairs this property with this case.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 63, 0)]
                [DebuggerNonUserCode]
                public DelayCalculation.PartitionedDataset Item => this.item;
            }

            /// <summary>
            /// Same payload shape as ReanalysisCompletedAfterTargetChanged. Only the class and its
            /// tag, 64, tell the two apart, so code handling them must test the case, not the
            /// payload type.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(ReanalysisCompletedAfterNearCriticalEditDebugTypeProxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class ReanalysisCompletedAfterNearCriticalEdit : Msg
            {
                /// <summary>
                /// Hidden from the debugger and internal for the same reason as the other payload
                /// fields: proxies read it directly.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly DelayCalculation.PartitionedDataset item;

                /// <summary>
                /// DynamicDependency keeps Msg's fields and properties alive under trimming
                /// whenever this constructor survives.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                [DebuggerNonUserCode]
                internal ReanalysisCompletedAfterNearCriticalEdit(DelayCalculation.PartitionedDataset item)
                :
                    base(64)
                {
                    // Tag 64 goes to the base; the dataset reference is stored as passed, with no
                    // null check.
                    this.item = item;
                }

                /// <summary>
                /// Tag 64, position 0, the case's only value.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 64, 0)]
                [DebuggerNonUserCode]
                public DelayCalculation.PartitionedDataset Item => this.item;
            }

            /// <summary>
            /// A third case with a PartitionedDataset payload, tagged 65. Its meaning differs from
            /// the two cases above only through the case chosen.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(ReanalysisCompletedAfterAnalysisSettingsUpdatedDebugTypeProxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class ReanalysisCompletedAfterAnalysisSettingsUpdated : Msg
            {
                /// <summary>
                /// Readonly, so the dataset reference stays fixed for the life of the message.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly DelayCalculation.PartitionedDataset item;

                /// <summary>
                /// As with the other cases, the constructor is internal, so only code inside this
                /// assembly can create this message.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                [DebuggerNonUserCode]
                internal ReanalysisCompletedAfterAnalysisSettingsUpdated(DelayCalculation.PartitionedDataset item)
                :
                    base(65)
                {
                    // Tag 65 goes to the base before the payload is stored.
                    this.item = item;
                }

                /// <summary>
                /// Tag 65, position 0.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 65, 0)]
                [DebuggerNonUserCode]
                public DelayCalculation.PartitionedDataset Item => this.item;
            }

            /// <summary>
            /// A two-value case, tagged 66: a NodeClickType and an int.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(SelectNetworkNodeDebugTypeProxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class SelectNetworkNode : Msg
            {
                /// <summary>
                /// Position 0 of the case; exposed as Item1.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly NodeClickType item1;

                /// <summary>
                /// Position 1 of the case; exposed as Item2. No range check is made, so any int,
                /// negative included, is accepted.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int item2;

                /// <summary>
                /// Trimming hint as on the other constructors: keeps Msg's fields and properties
                /// when this constructor is kept.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                [DebuggerNonUserCode]
                internal SelectNetworkNode(NodeClickType item1, int item2)
                :
                    base(66)
                {
                    // Values are stored in parameter order, which matches the positions 0 and 1
                    // recorded on Item1 and Item2.
                    this.item1 = item1;
                    this.item2 = item2;
                }

                /// <summary>
                /// Tag 66, position 0; reflection lists this value first.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 66, 0)]
                [DebuggerNonUserCode]
                public NodeClickType Item1 => this.item1;

                /// <summary>
                /// Tag 66, position 1; reflection lists this value second.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 66, 1)]
                [DebuggerNonUserCode]
                public int Item2 => this.item2;
            }

            /// <summary>
            /// Carries an array of AnnotationPage values, tagged 67.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(SetAnnotationPagesDebugTypeProxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class SetAnnotationPages : Msg
            {
                /// <summary>
                /// Holds the array reference passed in, not a copy, so its length and elements are
                /// whatever the sender supplied, including an empty array or null.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly AnnotationPage[] item;

                /// <summary>
                /// Trimming hint that keeps Msg's fields and properties reachable for reflection.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                [DebuggerNonUserCode]
                internal SetAnnotationPages(AnnotationPage[] item)
                :
                    base(67)
                {
                    // Tag 67 goes to the base; the array is stored without validation.
                    this.item = item;
                }

                /// <summary>
                /// Tag 67, position 0. The same array instance is returned on each read.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 67, 0)]
                [DebuggerNonUserCode]
                public AnnotationPage[] Item => this.item;
            }

            /// <summary>
            /// Carries an optional int, tagged 70.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(GoToNetworkActivityDebugTypeProxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class GoToNetworkActivity : Msg
            {
                /// <summary>
                /// FSharpValueOption is a struct, so the optional int is held inline in this
                /// object. It is either ValueNone, with no int, or ValueSome with one.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly FSharpValueOption<int> item;

                /// <summary>
                /// Trimming hint as on the other constructors.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                [DebuggerNonUserCode]
                internal GoToNetworkActivity(FSharpValueOption<int> item)
                :
                    base(70)
                {
                    // Stores a copy of the option struct; tag 70 went to the base.
                    this.item = item;
                }

                /// <summary>
                /// Tag 70, position 0. Callers must handle the ValueNone case before reading the
                /// int.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 70, 0)]
                [DebuggerNonUserCode]
                public FSharpValueOption<int> Item => this.item;
            }


            /// <summary>
            /// Carries an optional int plus an ActivityFocusBehavior, tagged 71.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(GoToGanttActivityDebugTypeProxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class GoToGanttActivity : Msg
            {
                /// <summary>
                /// Position 0: the same kind of optional int as in GoToNetworkActivity.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly FSharpValueOption<int> item1;

                /// <summary>
                /// Position 1. The underscore-prefixed field backs the property focusBehvaior,
                /// whose name matches the constructor parameter without the underscore.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly ActivityFocusBehavior _focusBehvaior;

                /// <summary>
                /// Trimming hint that keeps Msg's fields and properties reachable.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                [DebuggerNonUserCode]
                internal GoToGanttActivity(FSharpValueOption<int> item1, ActivityFocusBehavior _focusBehvaior)
                :
                    base(71)
                {
                    // Arguments are stored in the order of positions 0 and 1 recorded below.
                    this.item1 = item1;
                    this._focusBehvaior = _focusBehvaior;
                }

                /// <summary>
                /// Tag 71, position 0.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 71, 0)]
                [DebuggerNonUserCode]
                public FSharpValueOption<int> Item1 => this.item1;

                /// <summary>
                /// Tag 71, position 1. The property keeps the lowercase name of the named field
                /// rather than the ItemN pattern.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 71, 1)]
                [DebuggerNonUserCode]
                public ActivityFocusBehavior focusBehvaior => this._focusBehvaior;
            }

            /// <summary>
            /// A three-value case, tagged 72: a SyntheticEventKind, an int keyNumber and a
            /// RevisionKey, at positions 0, 1 and 2.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(ChangeRevisionSortKeyDebugTypeProxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class ChangeRevisionSortKey : Msg
            {
                /// <summary>
                /// Position 0, exposed as Item1.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly SyntheticEventKind item1;

                /// <summary>
                /// Position 1, a named value exposed as keyNumber. No range check is made here.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int _keyNumber;

                /// <summary>
                /// Position 2, exposed as Item3. The numbering skips Item2 because position 1 is
                /// named.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly RevisionKey item3;

                /// <summary>
                /// Trimming hint as on the other constructors.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                [DebuggerNonUserCode]
                internal ChangeRevisionSortKey(SyntheticEventKind item1, int _keyNumber, RevisionKey item3)
                :
                    base(72)
                {
                    // Stored in positional order 0, 1, 2 to line up with the CompilationMapping
                    // indices on the properties.
                    this.item1 = item1;
                    this._keyNumber = _keyNumber;
                    this.item3 = item3;
                }

                /// <summary>
                /// Tag 72, position 0.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 72, 0)]
                [DebuggerNonUserCode]
                public SyntheticEventKind Item1 => this.item1;

                /// <summary>
                /// Tag 72, position 1.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 72, 1)]
                [DebuggerNonUserCode]
                public int keyNumber => this._keyNumber;

                /// <summary>
                /// Tag 72, position 2.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 72, 2)]
                [DebuggerNonUserCode]
                public RevisionKey Item3 => this.item3;
            }

            /// <summary>
            /// Same first two values as ChangeRevisionSortKey, but the third is a
            /// RevisionKeyDirection; tagged 73. Without a DebuggerTypeProxy, the debugger shows
            /// this class's own members, and the hidden fields leave only the properties visible.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class ChangeRevisionSortKeyDirection : Msg
            {
                /// <summary>
                /// Position 0.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly SyntheticEventKind item1;

                /// <summary>
                /// Position 1, exposed as keyNumber.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int _keyNumber;

                /// <summary>
                /// Position 2, exposed as Item3.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly RevisionKeyDirection item3;

                /// <summary>
                /// Trimming hint that keeps Msg's fields and properties reachable.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                [DebuggerNonUserCode]
                internal ChangeRevisionSortKeyDirection(SyntheticEventKind item1, int _keyNumber, RevisionKeyDirection item3)
                :
                    base(73)
                {
                    // Values are stored in positional order to match the indices 0 to 2 below.
                    this.item1 = item1;
                    this._keyNumber = _keyNumber;
                    this.item3 = item3;
                }

                /// <summary>
                /// Tag 73, position 0.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 73, 0)]
                [DebuggerNonUserCode]
                public SyntheticEventKind Item1 => this.item1;

                /// <summary>
                /// Tag 73, position 1.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 73, 1)]
                [DebuggerNonUserCode]
                public int keyNumber => this._keyNumber;

                /// <summary>
                /// Tag 73, position 2.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 73, 2)]
                [DebuggerNonUserCode]
                public RevisionKeyDirection Item3 => this.item3;
            }

            /// <summary>
            /// Carries an Exception object, tagged 78.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class ErrorOccurred : Msg
            {
                /// <summary>
                /// Holds the exception instance itself, so its type, message and stack trace stay
                /// available to whoever handles the message.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly Exception item;

                /// <summary>
                /// Trimming hint as on the other constructors.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                [DebuggerNonUserCode]
                internal ErrorOccurred(Exception item)
                :
                    base(78)
                {
                    // Tag 78 goes to the base; a null exception is not rejected.
                    this.item = item;
                }

                /// <summary>
                /// Tag 78, position 0.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 78, 0)]
                [DebuggerNonUserCode]
                public Exception Item => this.item;
            }
            
            /// <summary>
            /// Wraps a sequence of other Msg values, tagged 79, so several messages can travel as
            /// one.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class CompoundMsg : Msg
            {
                /// <summary>
                /// The sequence is stored as given and is not enumerated here, so laziness and the
                /// cost of enumerating it more than once depend on the sequence the sender
                /// supplied.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly IEnumerable<Msg> item;

                /// <summary>
                /// Trimming hint that keeps Msg's fields and properties reachable.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                [DebuggerNonUserCode]
                internal CompoundMsg(IEnumerable<Msg> item)
                :
                    base(79)
                {
                    // Tag 79 goes to the base; the sequence is neither copied nor checked.
                    this.item = item;
                }

                /// <summary>
                /// Tag 79, position 0. It returns the same sequence object on every read.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 79, 0)]
                [DebuggerNonUserCode]
                public IEnumerable<Msg> Item => this.item;
            }

            /// <summary>
            /// When the DatasetManagement case is inspected, the debugger creates this class with
            /// that instance and shows this class's members in its place.
            /// </summary>
            [SpecialName]
            internal class DatasetManagementDebugProxy
            {
                /// <summary>
                /// Hidden so the debugger view shows only Item, not the wrapped instance.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal Msg.DatasetManagement _obj;

                /// <summary>
                /// The debugger supplies the inspected instance; no null check is made.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                [DebuggerNonUserCode]
                public DatasetManagementDebugProxy(Msg.DatasetManagement obj)
                {
                    this._obj = obj;
                }

                /// <summary>
                /// The global qualifier is needed because, inside Program.Msg, the bare name
                /// DatasetManagement would resolve to the nested case class instead of the
                /// Da.DatasetManagement namespace. Tag 4, position 0.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
                [DebuggerNonUserCode]
                public global::Da.DatasetManagement.Msg Item => this._obj.item;
            }

            /// <summary>
            /// Debugger view of the NewVersionDetected case.
            /// </summary>
            [SpecialName]
            internal class NewVersionDetectedDebugProxy
            {
                /// <summary>
                /// Hidden from the debugger; holds the inspected case instance.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal Msg.NewVersionDetected _obj;

                /// <summary>
                /// Stores the instance the debugger passes in.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                [DebuggerNonUserCode]
                public NewVersionDetectedDebugProxy(Msg.NewVersionDetected obj)
                {
                    this._obj = obj;
                }

                /// <summary>
                /// Tag 5, position 0. It reads the case's internal string field directly.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
                [DebuggerNonUserCode]
                public string Item => this._obj.item;
            }

            /// <summary>
            /// Debugger view of the GoToVersionsWebpage case.
            /// </summary>
            [SpecialName]
            internal class GoToVersionsWebpageDebugProxy
            {
                /// <summary>
                /// Hidden from the debugger; holds the inspected case instance.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal Msg.GoToVersionsWebpage _obj;

                /// <summary>
                /// Stores the instance the debugger passes in.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                [DebuggerNonUserCode]
                public GoToVersionsWebpageDebugProxy(Msg.GoToVersionsWebpage obj)
                {
                    this._obj = obj;
                }

                /// <summary>
                /// Tag 6, position 0. It reads the named field _highlightCurrentVersion and keeps
                /// its lowercase name.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
                [DebuggerNonUserCode]
                public bool highlightCurrentVersion => this._obj._highlightCurrentVersion;
            }

            /// <summary>
            /// Debugger view of the GoToUrl case.
            /// </summary>
            [SpecialName]
            internal class GoToUrlDebugProxy
            {
                /// <summary>
                /// Hidden from the debugger; holds the inspected case instance.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal Msg.GoToUrl _obj;

                /// <summary>
                /// Stores the instance the debugger passes in.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                [DebuggerNonUserCode]
                public GoToUrlDebugProxy(Msg.GoToUrl obj)
                {
                    this._obj = obj;
                }

                /// <summary>
                /// Tag 7, position 0. It returns the _url string as stored, unchanged.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
                [DebuggerNonUserCode]
                public string url => this._obj._url;
            }

            [SpecialName]
            internal partial class DatasetInitializedDebugProxy
            {
                /// <summary>
                /// Hidden so the debugger view lists only Item1 and Item2 of the DatasetInitialized
                /// case.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal Msg.DatasetInitialized _obj;

                /// <summary>
                /// Stores the instance the debugger passes in.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Msg))]
                [DebuggerNonUserCode]
                public DatasetInitializedDebugProxy(Msg.DatasetInitialized obj)
                {
                    this._obj = obj;
                }

                /// <summary>
                /// Tag 8, position 0: the case's TimeSpan value.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
                [DebuggerNonUserCode]
                public TimeSpan Item1 => this._obj.item1;

                /// <summary>
                /// Tag 8, position 1: the case's Guid value.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 8, 1)]
                [DebuggerNonUserCode]
                public Guid Item2 => this._obj.item2;
            }
        }
    }
}
