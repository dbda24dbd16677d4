/*
 * Defines a closed set of twelve timeline graph node kinds as one abstract base with a nested
 * subclass for each kind. Each subclass wraps a single read-only props payload, and the base
 * stores an integer tag from 0 to 11. Outside this assembly, values can only be built through the
 * static New... factories, because every constructor is internal. Callers test Tag or an Is...
 * property before casting to the case class and reading its Item. Equality, hashing and ordering
 * all check the tag first and then hand off to the payload's own Equals, GetHashCode or CompareTo,
 * so nodes of different kinds are never equal and sort by tag. Printing and debugger display go
 * through FSharp.Core's %A formatting.
 */
namespace Da;
    /** Graph node types. */
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    public abstract class TimelineNodeType : System.IEquatable<TimelineNodeType>, System.Collections.IStructuralEquatable, System.IComparable<TimelineNodeType>, System.IComparable, System.Collections.IStructuralComparable {
        /// <summary>
        /// Case number, set once by the base constructor and hidden from the debugger's variable
        /// view. Every comparison, hash and equality branch dispatches on it. Among the subclasses
        /// shown, each passes its own fixed value, so tag 4 is produced only by EngineEvent.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        /// <summary>
        /// The DynamicDependency attribute tells the trimmer to keep the fields, nested types and
        /// properties of TimelineNodeType whenever this constructor is kept. Reflection-based %A
        /// printing and the debugger proxies can then still find the case classes and their
        /// payloads in a trimmed build.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineNodeType))]
        [System.Diagnostics.DebuggerNonUserCode]
        internal TimelineNodeType(int _tag) { this._tag = _tag; }

        /// <summary>
        /// Builds the tag-0 case. In CompareTo a TimelinePeriod sorts before every other kind,
        /// whatever its payload, since 0 is the smallest tag.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
        public static TimelineNodeType NewTimelinePeriod(TimelinePeriodProps item) { return new TimelinePeriod(item); }
        
        /// <summary>
        /// True only for tag 0. Callers check it before casting to TimelinePeriod, because reading
        /// Item needs the concrete case class.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTimelinePeriod { [System.Diagnostics.DebuggerNonUserCode] get => this._tag == 0; }
        
        /** Represents a period in the project's timeline */
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerTypeProxy(typeof(TimelinePeriodDebugTypeProxy))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class TimelinePeriod : TimelineNodeType {
            /// <summary>
            /// The payload read directly by the base's Equals, CompareTo and GetHashCode through
            /// the item field rather than through Item. The DebuggerBrowsable setting hides it so
            /// that the type proxy's Item shows instead.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly TimelinePeriodProps item;

            /// <summary>
            /// Unlike the base constructor's attribute, this one keeps fields and properties but
            /// not nested types, which is all a leaf case needs.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineNodeType))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal TimelinePeriod(TimelinePeriodProps item) : base(0) {
                // The payload is stored as given, with no null check. The tag was already fixed by
                // base(0) before this assignment runs.
                this.item = item;
            }

            /// <summary>
            /// Hash offset for this case is (0 &lt;&lt; 6) + (0 &gt;&gt; 2) = 0, so a
            /// TimelinePeriod's hash is the constant -1640531527 plus the payload hash alone.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public TimelinePeriodProps Item { [System.Diagnostics.DebuggerNonUserCode] get => this.item; }
        }
        /// <summary>
        /// Builds the tag-1 case. Comparing a TimelineInstant with a TimelinePeriod yields 1 - 0 =
        /// 1 from the tag step, so the instant sorts after the period.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
        public static TimelineNodeType NewTimelineInstant(TimelineInstantProps item) { return new TimelineInstant(item); }
        
        /// <summary>
        /// True only for tag 1, set solely by the TimelineInstant constructor below.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTimelineInstant { [System.Diagnostics.DebuggerNonUserCode] get => this._tag == 1; }
        
        /** Represents an instant in the project's timeline */
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerTypeProxy(typeof(TimelineInstantDebugTypeProxy))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class TimelineInstant : TimelineNodeType {
            /// <summary>
            /// Read-only payload, fixed at construction. None of the methods shown replaces it, so
            /// a node's equality and hash stay stable while it sits in a set or dictionary,
            /// provided the payload itself does not change.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly TimelineInstantProps item;

            /// <summary>
            /// Keeps the members of TimelineNodeType alive under trimming while this constructor is
            /// reachable.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineNodeType))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal TimelineInstant(TimelineInstantProps item) : base(1) {
                // Stores the payload after base(1) has recorded the tag.
                this.item = item;
            }

            /// <summary>
            /// Hash offset is (1 &lt;&lt; 6) + (1 &gt;&gt; 2) = 64 + 0 = 64, added to the payload
            /// hash and the constant -1640531527.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public TimelineInstantProps Item { [System.Diagnostics.DebuggerNonUserCode] get => this.item; }
        }
        /// <summary>
        /// Builds the tag-2 case. Against a ScheduleRevision (tag 11) the tag step gives 2 - 11 =
        /// -9, so a ProgressInterval sorts first.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
        public static TimelineNodeType NewProgressInterval(ProgressIntervalProps item) { return new ProgressInterval(item); }
        
        /// <summary>
        /// True only for tag 2.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsProgressInterval { [System.Diagnostics.DebuggerNonUserCode] get => this._tag == 2; }
        
        /** Represents the interval of a progress measurement (a "period") */
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerTypeProxy(typeof(ProgressIntervalDebugTypeProxy))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class ProgressInterval : TimelineNodeType {
            /// <summary>
            /// Payload compared through ProgressIntervalProps' own CompareTo when two tag-2 nodes
            /// are ordered.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly ProgressIntervalProps item;

            /// <summary>
            /// Trimmer hint, the same as on the other case constructors.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineNodeType))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal ProgressInterval(ProgressIntervalProps item) : base(2) {
                // The payload is kept as passed; base(2) has already set the tag.
                this.item = item;
            }

            /// <summary>
            /// Hash offset is (2 &lt;&lt; 6) + (2 &gt;&gt; 2) = 128 + 0 = 128.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public ProgressIntervalProps Item { [System.Diagnostics.DebuggerNonUserCode] get => this.item; }
        }
        /// <summary>
        /// Builds the tag-3 case. It sorts after tags 0 to 2 and before tags 4 to 11, whatever its
        /// payload.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
        public static TimelineNodeType NewScheduleRevisedEvent(ScheduleRevisedEventProps item) { return new ScheduleRevisedEvent(item); }
        
        /// <summary>
        /// True only for tag 3.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsScheduleRevisedEvent { [System.Diagnostics.DebuggerNonUserCode] get => this._tag == 3; }
        
        /** Represents the Instant at which a schedule was revised */
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerTypeProxy(typeof(ScheduleRevisedEventDebugTypeProxy))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class ScheduleRevisedEvent : TimelineNodeType {
            /// <summary>
            /// Payload consulted only when the other node also has tag 3. Any other tag is settled
            /// before the payload is touched.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly ScheduleRevisedEventProps item;

            /// <summary>
            /// Trimmer hint for reflection access to TimelineNodeType's fields and properties.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineNodeType))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal ScheduleRevisedEvent(ScheduleRevisedEventProps item) : base(3) {
                // The payload is stored unchecked after base(3).
                this.item = item;
            }

            /// <summary>
            /// Hash offset is (3 &lt;&lt; 6) + (3 &gt;&gt; 2) = 192 + 0 = 192.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public ScheduleRevisedEventProps Item { [System.Diagnostics.DebuggerNonUserCode] get => this.item; }
        }
        /// <summary>
        /// Builds the tag-4 case.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 4)]
        public static TimelineNodeType NewEngineEvent(EngineEventProps item) { return new EngineEvent(item); }
        
        /// <summary>
        /// True only for tag 4.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsEngineEvent { [System.Diagnostics.DebuggerNonUserCode] get => this._tag == 4; }
        
        /** Represents an instant where measurement transitions between the engines */
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerTypeProxy(typeof(EngineEventDebugTypeProxy))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class EngineEvent : TimelineNodeType {
            /// <summary>
            /// Payload for this case. It takes part in equality through EngineEventProps' Equals
            /// overloads.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly EngineEventProps item;

            /// <summary>
            /// Keeps TimelineNodeType's members for trimming.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineNodeType))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal EngineEvent(EngineEventProps item) : base(4) {
                // Stores the payload. The tag 4 passed to the base is what Tag, IsEngineEvent and
                // every switch read.
                this.item = item;
            }

            /// <summary>
            /// Hash offset is (4 &lt;&lt; 6) + (4 &gt;&gt; 2) = 256 + 1 = 257. From tag 4 on, the
            /// right shift adds 1 or more.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public EngineEventProps Item { [System.Diagnostics.DebuggerNonUserCode] get => this.item; }
        }
        /// <summary>
        /// Builds the tag-5 case. The factory's name ends in Event while its payload type,
        /// ImproperProgressActualsProps, does not.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 5)]
        public static TimelineNodeType NewImproperProgressActualsEvent(ImproperProgressActualsProps item) { return new ImproperProgressActualsEvent(item); }
        
        /// <summary>
        /// True only for tag 5.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsImproperProgressActualsEvent { [System.Diagnostics.DebuggerNonUserCode] get => this._tag == 5; }
        
        /** Represents an instant where progress actuals were adjusted */
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerTypeProxy(typeof(ImproperProgressActualsEventDebugTypeProxy))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class ImproperProgressActualsEvent : TimelineNodeType {
            /// <summary>
            /// Payload of type ImproperProgressActualsProps, distinct from the
            /// ImproperProgressActualsGroupProps held by the tag-7 case.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly ImproperProgressActualsProps item;

            /// <summary>
            /// Trimmer hint as on the other case constructors.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineNodeType))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal ImproperProgressActualsEvent(ImproperProgressActualsProps item) : base(5) {
                // Assigns the payload after base(5) stores the tag.
                this.item = item;
            }

            /// <summary>
            /// Hash offset is (5 &lt;&lt; 6) + (5 &gt;&gt; 2) = 320 + 1 = 321.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public ImproperProgressActualsProps Item { [System.Diagnostics.DebuggerNonUserCode] get => this.item; }
        }
        /// <summary>
        /// Builds the tag-6 case. Its payload type is DurationAdjustmentsProps, not the
        /// DurationAdjustmentProps used by tag 9.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 6)]
        public static TimelineNodeType NewDurationAdjustmentsEvent(DurationAdjustmentsProps item) { return new DurationAdjustmentsEvent(item); }
        
        /// <summary>
        /// True only for tag 6.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsDurationAdjustmentsEvent { [System.Diagnostics.DebuggerNonUserCode] get => this._tag == 6; }
        
        /** Represents an instant where period durations were adjusted */
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerTypeProxy(typeof(DurationAdjustmentsEventDebugTypeProxy))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class DurationAdjustmentsEvent : TimelineNodeType {
            /// <summary>
            /// Payload compared, hashed and tested for equality only against other tag-6 nodes.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly DurationAdjustmentsProps item;

            /// <summary>
            /// Trimmer hint for TimelineNodeType's fields and properties.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineNodeType))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal DurationAdjustmentsEvent(DurationAdjustmentsProps item) : base(6) {
                // Stores the payload after base(6).
                this.item = item;
            }

            /// <summary>
            /// Hash offset is (6 &lt;&lt; 6) + (6 &gt;&gt; 2) = 384 + 1 = 385.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public DurationAdjustmentsProps Item { [System.Diagnostics.DebuggerNonUserCode] get => this.item; }
        }
        /// <summary>
        /// Builds the tag-7 case.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 7)]
        public static TimelineNodeType NewImproperProgressActualsGroup(ImproperProgressActualsGroupProps item) { return new ImproperProgressActualsGroup(item); }
        
        /// <summary>
        /// True only for tag 7.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsImproperProgressActualsGroup { [System.Diagnostics.DebuggerNonUserCode] get => this._tag == 7; }
        
        /** Represents a group of improper progress actuals */
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerTypeProxy(typeof(ImproperProgressActualsGroupDebugTypeProxy))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class ImproperProgressActualsGroup : TimelineNodeType {
            /// <summary>
            /// Read-only group payload, reached through Item or through the debugger proxy.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly ImproperProgressActualsGroupProps item;

            /// <summary>
            /// Trimmer hint, the same as on the other case constructors.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineNodeType))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal ImproperProgressActualsGroup(ImproperProgressActualsGroupProps item) : base(7) {
                // The payload is stored as given after base(7).
                this.item = item;
            }

            /// <summary>
            /// Hash offset is (7 &lt;&lt; 6) + (7 &gt;&gt; 2) = 448 + 1 = 449.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 7, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public ImproperProgressActualsGroupProps Item { [System.Diagnostics.DebuggerNonUserCode] get => this.item; }
        }
        /// <summary>
        /// Builds the tag-8 case. Note the singular name here, against the plural
        /// ImproperProgressActualsEvent (5) and ImproperProgressActualsGroup (7).
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 8)]
        public static TimelineNodeType NewImproperProgressActual(ImproperProgressActualProps item) { return new ImproperProgressActual(item); }
        
        /// <summary>
        /// True only for tag 8.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsImproperProgressActual { [System.Diagnostics.DebuggerNonUserCode] get => this._tag == 8; }
        
        /** Represents a progress measurement that did not comply with the update threshold. */
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerTypeProxy(typeof(ImproperProgressActualDebugTypeProxy))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class ImproperProgressActual : TimelineNodeType {
            /// <summary>
            /// Payload of a single ImproperProgressActual node.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly ImproperProgressActualProps item;

            /// <summary>
            /// Keeps TimelineNodeType's members reachable for reflection after trimming.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineNodeType))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal ImproperProgressActual(ImproperProgressActualProps item) : base(8) {
                // Assigns the payload after base(8).
                this.item = item;
            }

            /// <summary>
            /// Hash offset is (8 &lt;&lt; 6) + (8 &gt;&gt; 2) = 512 + 2 = 514.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 8, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public ImproperProgressActualProps Item { [System.Diagnostics.DebuggerNonUserCode] get => this.item; }
        }
        /// <summary>
        /// Builds the tag-9 case.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 9)]
        public static TimelineNodeType NewDurationAdjustment(DurationAdjustmentProps item) { return new DurationAdjustment(item); }
        
        /// <summary>
        /// True only for tag 9.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsDurationAdjustment { [System.Diagnostics.DebuggerNonUserCode] get => this._tag == 9; }
        
        /** Represents a node target for a duration adjustment, as expressed in a schedule revision. */
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerTypeProxy(typeof(DurationAdjustmentDebugTypeProxy))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class DurationAdjustment : TimelineNodeType {
            /// <summary>
            /// Payload of type DurationAdjustmentProps, held by the only case that uses it.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly DurationAdjustmentProps item;

            /// <summary>
            /// Trimmer hint as above.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineNodeType))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal DurationAdjustment(DurationAdjustmentProps item) : base(9) {
                // Stores the payload after base(9).
                this.item = item;
            }

            /// <summary>
            /// Hash offset is (9 &lt;&lt; 6) + (9 &gt;&gt; 2) = 576 + 2 = 578.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 9, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public DurationAdjustmentProps Item { [System.Diagnostics.DebuggerNonUserCode] get => this.item; }
        }
        /// <summary>
        /// Builds the tag-10 case, the last one with an explicit case in the switches. Tag 11 falls
        /// to their default branch.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 10)]
        public static TimelineNodeType NewScheduleRevisionGroup(ScheduleRevisionGroupProps item) { return new ScheduleRevisionGroup(item); }
        
        /// <summary>
        /// True only for tag 10.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsScheduleRevisionGroup { [System.Diagnostics.DebuggerNonUserCode] get => this._tag == 10; }
        
        /** Represents a group of schedule revisions */
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerTypeProxy(typeof(ScheduleRevisionGroupDebugTypeProxy))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class ScheduleRevisionGroup : TimelineNodeType {
            /// <summary>
            /// Group payload for schedule revisions.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly ScheduleRevisionGroupProps item;

            /// <summary>
            /// Trimmer hint, the same as on the other case constructors.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineNodeType))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal ScheduleRevisionGroup(ScheduleRevisionGroupProps item) : base(10) {
                // Stores the payload after base(10).
                this.item = item;
            }

            /// <summary>
            /// Hash offset is (10 &lt;&lt; 6) + (10 &gt;&gt; 2) = 640 + 2 = 642.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 10, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public ScheduleRevisionGroupProps Item { [System.Diagnostics.DebuggerNonUserCode] get => this.item; }
        }
        /// <summary>
        /// Builds the tag-11 case, the highest tag. A ScheduleRevision sorts after every other
        /// kind.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 11)]
        public static TimelineNodeType NewScheduleRevision(ScheduleRevisionProps item) { return new ScheduleRevision(item); }
        
        /// <summary>
        /// True only for tag 11. CompareTo, Equals and the hash reach this case through their final
        /// default or else branch rather than a named test.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsScheduleRevision { [System.Diagnostics.DebuggerNonUserCode] get => this._tag == 11; }
        
        /** Represents a schedule revision at a process instant */
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerTypeProxy(typeof(ScheduleRevisionDebugTypeProxy))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class ScheduleRevision : TimelineNodeType {
            /// <summary>
            /// Payload read by those fall-through branches.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly ScheduleRevisionProps item;

            /// <summary>
            /// Trimmer hint for TimelineNodeType's members.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineNodeType))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal ScheduleRevision(ScheduleRevisionProps item) : base(11) {
                // Stores the payload after base(11).
                this.item = item;
            }

            /// <summary>
            /// Hash offset is (11 &lt;&lt; 6) + (11 &gt;&gt; 2) = 704 + 2 = 706, the largest of the
            /// twelve offsets.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 11, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public ScheduleRevisionProps Item { [System.Diagnostics.DebuggerNonUserCode] get => this.item; }
        }

        /// <summary>
        /// Public read of the case number, 0 to 11, matching the numbers given to each factory's
        /// UnionCase mapping. The switches below branch on this property while the tag-mismatch
        /// checks read _tag directly; both give the same value.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public int Tag { [System.Diagnostics.DebuggerNonUserCode] get => this._tag; }

        /// <summary>
        /// The DebuggerDisplay attributes call this through the "{__DebugDisplay(),nq}" pattern,
        /// where nq drops the surrounding quotes. It formats the node with FSharp.Core's "%+0.8A"
        /// structured printing and returns the text typed as object.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerNonUserCode]
        internal object __DebugDisplay() => Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<TimelineNodeType, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<TimelineNodeType, string>, Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);

        /// <summary>
        /// Renders the node, including its payload, with FSharp.Core's "%+A" structured format. A
        /// new format object is built on every call.
        /// </summary>
        public override string ToString() => Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<TimelineNodeType, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<TimelineNodeType, string>, Microsoft.FSharp.Core.Unit, string, string, TimelineNodeType>("%+A")).Invoke(this);

        /// <summary>
        /// Orders first by tag, then by payload, so all nodes of one kind form a contiguous run
        /// when sorted.
        /// </summary>
        public int CompareTo(TimelineNodeType obj) {
            // A null argument compares as smaller, so any node sorts after null.
            if (obj == null) return 1;
            // Tag difference decides mixed kinds. For example, a ScheduleRevision (11) against a
            // TimelinePeriod (0) returns 11 - 0 = 11. Both tags lie in 0 to 11, so the subtraction
            // cannot overflow.
            if (this._tag != obj._tag) return this._tag - obj._tag;
            // Payloads are compared with FSharp.Core's GenericComparer, because this overload
            // receives no comparer from its caller.
            System.Collections.IComparer comp = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
            // Tags are equal here, so both "as" casts in the chosen branch yield the same case
            // class, and each payload's comparer-taking CompareTo does the work.
            switch (this.Tag) {
                case 0: return (this as TimelinePeriod).item.CompareTo((object)(obj as TimelinePeriod).item, comp);
                case 1: return (this as TimelineInstant).item.CompareTo((object)(obj as TimelineInstant).item, comp);
                case 2: return (this as ProgressInterval).item.CompareTo((object)(obj as ProgressInterval).item, comp);
                case 3: return (this as ScheduleRevisedEvent).item.CompareTo((object)(obj as ScheduleRevisedEvent).item, comp);
                case 4: return (this as EngineEvent).item.CompareTo((object)(obj as EngineEvent).item, comp);
                case 5: return (this as ImproperProgressActualsEvent).item.CompareTo((object)(obj as ImproperProgressActualsEvent).item, comp);
                case 6: return (this as DurationAdjustmentsEvent).item.CompareTo((object)(obj as DurationAdjustmentsEvent).item, comp);
                case 7: return (this as ImproperProgressActualsGroup).item.CompareTo((object)(obj as ImproperProgressActualsGroup).item, comp);
                case 8: return (this as ImproperProgressActual).item.CompareTo((object)(obj as ImproperProgressActual).item, comp);
                case 9: return (this as DurationAdjustment).item.CompareTo((object)(obj as DurationAdjustment).item, comp);
                case 10: return (this as ScheduleRevisionGroup).item.CompareTo((object)(obj as ScheduleRevisionGroup).item, comp);
                // Only tag 11 reaches this default branch among the shown subclasses, so the
                // ScheduleRevision casts match.
                default: return (this as ScheduleRevision).item.CompareTo((object)(obj as ScheduleRevision).item, comp);
            }
        }

        /// <summary>
        /// The explicit cast throws InvalidCastException when obj is some other type. A null obj
        /// passes through the cast and returns 1.
        /// </summary>
        public int CompareTo(object obj) => this.CompareTo((TimelineNodeType)obj);

        /// <summary>
        /// Same ordering as CompareTo(TimelineNodeType), but the caller's comparer is passed to the
        /// payload instead of GenericComparer.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp) {
            // The cast throws for a non-node argument. Only null is handled by the next line.
            TimelineNodeType other = (TimelineNodeType)obj;
            if (other == null) return 1;
            // The result is still the plain tag difference, so the supplied comparer never affects
            // ordering between different kinds.
            if (this._tag != other._tag) return this._tag - other._tag;
            // With matching tags, the case class is picked by Tag. As in the other overload, the
            // default branch stands for tag 11.
            switch (this.Tag) {
                case 0: return (this as TimelinePeriod).item.CompareTo((object)(other as TimelinePeriod).item, comp);
                case 1: return (this as TimelineInstant).item.CompareTo((object)(other as TimelineInstant).item, comp);
                case 2: return (this as ProgressInterval).item.CompareTo((object)(other as ProgressInterval).item, comp);
                case 3: return (this as ScheduleRevisedEvent).item.CompareTo((object)(other as ScheduleRevisedEvent).item, comp);
                case 4: return (this as EngineEvent).item.CompareTo((object)(other as EngineEvent).item, comp);
                case 5: return (this as ImproperProgressActualsEvent).item.CompareTo((object)(other as ImproperProgressActualsEvent).item, comp);
                case 6: return (this as DurationAdjustmentsEvent).item.CompareTo((object)(other as DurationAdjustmentsEvent).item, comp);
                case 7: return (this as ImproperProgressActualsGroup).item.CompareTo((object)(other as ImproperProgressActualsGroup).item, comp);
                case 8: return (this as ImproperProgressActual).item.CompareTo((object)(other as ImproperProgressActual).item, comp);
                case 9: return (this as DurationAdjustment).item.CompareTo((object)(other as DurationAdjustment).item, comp);
                case 10: return (this as ScheduleRevisionGroup).item.CompareTo((object)(other as ScheduleRevisionGroup).item, comp);
                default: return (this as ScheduleRevision).item.CompareTo((object)(other as ScheduleRevision).item, comp);
            }
        }

        /// <summary>
        /// The hash is -1640531527 + payloadHash + ((tag &lt;&lt; 6) + (tag &gt;&gt; 2)). For
        /// example, a tag-5 node whose payload hashes to 100 gives -1640531527 + 100 + 321 =
        /// -1640531106.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp) {
            // The offset is 0 for tag 0. In C#'s default unchecked context, sums that pass the int
            // range wrap around instead of throwing.
            if (this.Tag == 0) return -1640531527 + ((this as TimelinePeriod).item.GetHashCode(comp) + ((0 << 6) + (0 >> 2)));
            else if (this.Tag == 1) return -1640531527 + ((this as TimelineInstant).item.GetHashCode(comp) + ((1 << 6) + (1 >> 2)));
            else if (this.Tag == 2) return -1640531527 + ((this as ProgressInterval).item.GetHashCode(comp) + ((2 << 6) + (2 >> 2)));
            else if (this.Tag == 3) return -1640531527 + ((this as ScheduleRevisedEvent).item.GetHashCode(comp) + ((3 << 6) + (3 >> 2)));
            else if (this.Tag == 4) return -1640531527 + ((this as EngineEvent).item.GetHashCode(comp) + ((4 << 6) + (4 >> 2)));
            else if (this.Tag == 5) return -1640531527 + ((this as ImproperProgressActualsEvent).item.GetHashCode(comp) + ((5 << 6) + (5 >> 2)));
            else if (this.Tag == 6) return -1640531527 + ((this as DurationAdjustmentsEvent).item.GetHashCode(comp) + ((6 << 6) + (6 >> 2)));
            else if (this.Tag == 7) return -1640531527 + ((this as ImproperProgressActualsGroup).item.GetHashCode(comp) + ((7 << 6) + (7 >> 2)));
            else if (this.Tag == 8) return -1640531527 + ((this as ImproperProgressActual).item.GetHashCode(comp) + ((8 << 6) + (8 >> 2)));
            else if (this.Tag == 9) return -1640531527 + ((this as DurationAdjustment).item.GetHashCode(comp) + ((9 << 6) + (9 >> 2)));
            else if (this.Tag == 10) return -1640531527 + ((this as ScheduleRevisionGroup).item.GetHashCode(comp) + ((10 << 6) + (10 >> 2)));
            else return -1640531527 + ((this as ScheduleRevision).item.GetHashCode(comp) + ((11 << 6) + (11 >> 2)));
        }

        /// <summary>
        /// Uses FSharp.Core's GenericEqualityComparer for the payload hash. The override is sealed,
        /// so case classes cannot replace this single hashing path.
        /// </summary>
        public sealed override int GetHashCode() => this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Equality with a caller-supplied comparer, which is passed down to the payload's
        /// two-argument Equals.
        /// </summary>
        public bool Equals(TimelineNodeType obj, System.Collections.IEqualityComparer comp) {
            // A node never equals null.
            if (obj == null) return false;
            // Differing tags give false at once. Otherwise the nested conditionals pick the case
            // class by Tag, ending with the ScheduleRevision branch for tag 11, and compare the
            // payloads.
            return this._tag != obj._tag ? false : (this.Tag == 0 ? (this as TimelinePeriod).item.Equals((obj as TimelinePeriod).item, comp) : (this.Tag == 1 ? (this as TimelineInstant).item.Equals((obj as TimelineInstant).item, comp) : (this.Tag == 2 ? (this as ProgressInterval).item.Equals((obj as ProgressInterval).item, comp) : (this.Tag == 3 ? (this as ScheduleRevisedEvent).item.Equals((obj as ScheduleRevisedEvent).item, comp) : (this.Tag == 4 ? (this as EngineEvent).item.Equals((obj as EngineEvent).item, comp) : (this.Tag == 5 ? (this as ImproperProgressActualsEvent).item.Equals((obj as ImproperProgressActualsEvent).item, comp) : (this.Tag == 6 ? (this as DurationAdjustmentsEvent).item.Equals((obj as DurationAdjustmentsEvent).item, comp) : (this.Tag == 7 ? (this as ImproperProgressActualsGroup).item.Equals((obj as ImproperProgressActualsGroup).item, comp) : (this.Tag == 8 ? (this as ImproperProgressActual).item.Equals((obj as ImproperProgressActual).item, comp) : (this.Tag == 9 ? (this as DurationAdjustment).item.Equals((obj as DurationAdjustment).item, comp) : (this.Tag == 10 ? (this as ScheduleRevisionGroup).item.Equals((obj as ScheduleRevisionGroup).item, comp) : (this as ScheduleRevision).item.Equals((obj as ScheduleRevision).item, comp))))))))))));
        }

        /// <summary>
        /// The "as" conversion turns any non-node object into null, so unlike CompareTo(object)
        /// this returns false instead of throwing.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp) => this.Equals(obj as TimelineNodeType, comp);

        /// <summary>
        /// Equality without a comparer. Each branch calls the payload's one-argument Equals rather
        /// than the comparer overload.
        /// </summary>
        public bool Equals(TimelineNodeType obj) {
            // Null argument gives false, matching the other Equals overloads.
            if (obj == null) return false;
            // The same tag-then-payload chain as Equals(TimelineNodeType, IEqualityComparer),
            // minus the comparer.
            return this._tag != obj._tag ? false : (this.Tag == 0 ? (this as TimelinePeriod).item.Equals((obj as TimelinePeriod).item) : (this.Tag == 1 ? (this as TimelineInstant).item.Equals((obj as TimelineInstant).item) : (this.Tag == 2 ? (this as ProgressInterval).item.Equals((obj as ProgressInterval).item) : (this.Tag == 3 ? (this as ScheduleRevisedEvent).item.Equals((obj as ScheduleRevisedEvent).item) : (this.Tag == 4 ? (this as EngineEvent).item.Equals((obj as EngineEvent).item) : (this.Tag == 5 ? (this as ImproperProgressActualsEvent).item.Equals((obj as ImproperProgressActualsEvent).item) : (this.Tag == 6 ? (this as DurationAdjustmentsEvent).item.Equals((obj as DurationAdjustmentsEvent).item) : (this.Tag == 7 ? (this as ImproperProgressActualsGroup).item.Equals((obj as ImproperProgressActualsGroup).item) : (this.Tag == 8 ? (this as ImproperProgressActual).item.Equals((obj as ImproperProgressActual).item) : (this.Tag == 9 ? (this as DurationAdjustment).item.Equals((obj as DurationAdjustment).item) : (this.Tag == 10 ? (this as ScheduleRevisionGroup).item.Equals((obj as ScheduleRevisionGroup).item) : (this as ScheduleRevision).item.Equals((obj as ScheduleRevision).item))))))))))));
        }

        /// <summary>
        /// Sealed so every case class shares this equality and stays consistent with the sealed
        /// GetHashCode.
        /// </summary>
        public sealed override bool Equals(object obj) => this.Equals(obj as TimelineNodeType);

        /// <summary>
        /// Debugger proxy that TimelinePeriod names in its DebuggerTypeProxy attribute. The
        /// debugger shows this object's Item in place of the case's raw fields.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class TimelinePeriodDebugTypeProxy {
            /// <summary>
            /// The wrapped node, hidden so that only Item appears when the node is expanded.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal TimelinePeriod _obj;
            /// <summary>
            /// The debugger creates the proxy through this constructor, passing the case instance.
            /// The attribute keeps TimelineNodeType's members under trimming.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineNodeType))]
            [System.Diagnostics.DebuggerNonUserCode]
            public TimelinePeriodDebugTypeProxy(TimelinePeriod obj) { this._obj = obj; }

            /// <summary>
            /// Reads the node's item field directly, and carries case 0's field mapping.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public TimelinePeriodProps Item { [System.Diagnostics.DebuggerNonUserCode] get => this._obj.item; }
        }
        /// <summary>
        /// Debugger proxy for the tag-1 case, TimelineInstant.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class TimelineInstantDebugTypeProxy {
            /// <summary>
            /// Wrapped TimelineInstant, hidden from the debugger view.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal TimelineInstant _obj;
            /// <summary>
            /// Receives the instant being inspected.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineNodeType))]
            [System.Diagnostics.DebuggerNonUserCode]
            public TimelineInstantDebugTypeProxy(TimelineInstant obj) { this._obj = obj; }

            /// <summary>
            /// Exposes the instant's payload, mapped as field 0 of case 1.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public TimelineInstantProps Item { [System.Diagnostics.DebuggerNonUserCode] get => this._obj.item; }
        }
        /// <summary>
        /// Debugger proxy for the tag-2 case, ProgressInterval.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class ProgressIntervalDebugTypeProxy {
            /// <summary>
            /// Wrapped ProgressInterval, hidden from view.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal ProgressInterval _obj;
            /// <summary>
            /// Receives the interval being inspected.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineNodeType))]
            [System.Diagnostics.DebuggerNonUserCode]
            public ProgressIntervalDebugTypeProxy(ProgressInterval obj) { this._obj = obj; }

            /// <summary>
            /// Exposes the interval's payload, mapped to case 2.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public ProgressIntervalProps Item { [System.Diagnostics.DebuggerNonUserCode] get => this._obj.item; }
        }
        /// <summary>
        /// Debugger proxy for the tag-3 case, ScheduleRevisedEvent.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class ScheduleRevisedEventDebugTypeProxy {
            /// <summary>
            /// Wrapped event, hidden from view.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal ScheduleRevisedEvent _obj;
            /// <summary>
            /// Receives the event being inspected.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineNodeType))]
            [System.Diagnostics.DebuggerNonUserCode]
            public ScheduleRevisedEventDebugTypeProxy(ScheduleRevisedEvent obj) { this._obj = obj; }

            /// <summary>
            /// Exposes the event's payload, mapped to case 3.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public ScheduleRevisedEventProps Item { [System.Diagnostics.DebuggerNonUserCode] get => this._obj.item; }
        }
        /// <summary>
        /// Debugger proxy for the tag-4 case, EngineEvent.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class EngineEventDebugTypeProxy {
            /// <summary>
            /// Wrapped EngineEvent, hidden from view.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal EngineEvent _obj;
            /// <summary>
            /// Receives the engine event being inspected.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineNodeType))]
            [System.Diagnostics.DebuggerNonUserCode]
            public EngineEventDebugTypeProxy(EngineEvent obj) { this._obj = obj; }

            /// <summary>
            /// Exposes its payload, mapped to case 4.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public EngineEventProps Item { [System.Diagnostics.DebuggerNonUserCode] get => this._obj.item; }
        }
        /// <summary>
        /// Debugger proxy for the tag-5 case, ImproperProgressActualsEvent.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class ImproperProgressActualsEventDebugTypeProxy {
            /// <summary>
            /// Wrapped event, hidden from view.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal ImproperProgressActualsEvent _obj;
            /// <summary>
            /// Receives the event being inspected.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineNodeType))]
            [System.Diagnostics.DebuggerNonUserCode]
            public ImproperProgressActualsEventDebugTypeProxy(ImproperProgressActualsEvent obj) { this._obj = obj; }

            /// <summary>
            /// Exposes its ImproperProgressActualsProps payload, mapped to case 5.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public ImproperProgressActualsProps Item { [System.Diagnostics.DebuggerNonUserCode] get => this._obj.item; }
        }
        /// <summary>
        /// Debugger proxy for the tag-6 case, DurationAdjustmentsEvent.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class DurationAdjustmentsEventDebugTypeProxy {
            /// <summary>
            /// Wrapped event, hidden from view.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal DurationAdjustmentsEvent _obj;
            /// <summary>
            /// Receives the event being inspected.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineNodeType))]
            [System.Diagnostics.DebuggerNonUserCode]
            public DurationAdjustmentsEventDebugTypeProxy(DurationAdjustmentsEvent obj) { this._obj = obj; }

            /// <summary>
            /// Exposes its DurationAdjustmentsProps payload, mapped to case 6.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public DurationAdjustmentsProps Item { [System.Diagnostics.DebuggerNonUserCode] get => this._obj.item; }
        }
        /// <summary>
        /// Debugger proxy for the tag-7 case, ImproperProgressActualsGroup.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class ImproperProgressActualsGroupDebugTypeProxy {
            /// <summary>
            /// Wrapped group, hidden from view.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal ImproperProgressActualsGroup _obj;
            /// <summary>
            /// Receives the group being inspected.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineNodeType))]
            [System.Diagnostics.DebuggerNonUserCode]
            public ImproperProgressActualsGroupDebugTypeProxy(ImproperProgressActualsGroup obj) { this._obj = obj; }

            /// <summary>
            /// Exposes the group's payload, mapped to case 7.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 7, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public ImproperProgressActualsGroupProps Item { [System.Diagnostics.DebuggerNonUserCode] get => this._obj.item; }
        }
        /// <summary>
        /// Debugger proxy for the tag-8 case, ImproperProgressActual.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class ImproperProgressActualDebugTypeProxy {
            /// <summary>
            /// Wrapped node, hidden from view.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal ImproperProgressActual _obj;
            /// <summary>
            /// Receives the node being inspected.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineNodeType))]
            [System.Diagnostics.DebuggerNonUserCode]
            public ImproperProgressActualDebugTypeProxy(ImproperProgressActual obj) { this._obj = obj; }

            /// <summary>
            /// Exposes its payload, mapped to case 8.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 8, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public ImproperProgressActualProps Item { [System.Diagnostics.DebuggerNonUserCode] get => this._obj.item; }
        }
        /// <summary>
        /// Debugger proxy for the tag-9 case, DurationAdjustment.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class DurationAdjustmentDebugTypeProxy {
            /// <summary>
            /// Wrapped node, hidden from view.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal DurationAdjustment _obj;
            /// <summary>
            /// Receives the node being inspected.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineNodeType))]
            [System.Diagnostics.DebuggerNonUserCode]
            public DurationAdjustmentDebugTypeProxy(DurationAdjustment obj) { this._obj = obj; }

            /// <summary>
            /// Exposes its DurationAdjustmentProps payload, mapped to case 9.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 9, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public DurationAdjustmentProps Item { [System.Diagnostics.DebuggerNonUserCode] get => this._obj.item; }
        }
        /// <summary>
        /// Debugger proxy for the tag-10 case, ScheduleRevisionGroup.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class ScheduleRevisionGroupDebugTypeProxy {
            /// <summary>
            /// Wrapped group, hidden from view.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal ScheduleRevisionGroup _obj;
            /// <summary>
            /// Receives the group being inspected.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineNodeType))]
            [System.Diagnostics.DebuggerNonUserCode]
            public ScheduleRevisionGroupDebugTypeProxy(ScheduleRevisionGroup obj) { this._obj = obj; }

            /// <summary>
            /// Exposes the group's payload, mapped to case 10.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 10, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public ScheduleRevisionGroupProps Item { [System.Diagnostics.DebuggerNonUserCode] get => this._obj.item; }
        }
        /// <summary>
        /// Debugger proxy for the tag-11 case, ScheduleRevision.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class ScheduleRevisionDebugTypeProxy {
            /// <summary>
            /// Wrapped revision, hidden from view.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal ScheduleRevision _obj;
            /// <summary>
            /// Receives the revision being inspected.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineNodeType))]
            [System.Diagnostics.DebuggerNonUserCode]
            public ScheduleRevisionDebugTypeProxy(ScheduleRevision obj) { this._obj = obj; }

            /// <summary>
            /// Exposes the revision's payload, mapped to case 11, the last case.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 11, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public ScheduleRevisionProps Item { [System.Diagnostics.DebuggerNonUserCode] get => this._obj.item; }
        }
    }
