/*
 * Represents one event as exactly one of twenty cases, in the shape FSharp.Core uses for union
 * types. An abstract base keeps an integer tag, and each nested subclass fixes its own tag and
 * carries one payload object. Callers build values through the static New… factories, branch on
 * Tag or the Is… properties, then cast to the matching subclass to read Item. Equality, hashing
 * and ordering compare tags first; only when the tags match do they cast both sides to the same
 * subclass and defer to the payload's own Equals, GetHashCode or CompareTo. Nested proxy classes
 * let a debugger show the payload instead of the hidden field.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Da
{
    /// <summary>
    /// Abstract root of the twenty event cases. It implements both the plain IEquatable/IComparable
    /// contracts and the structural ones that accept an outside IComparer or IEqualityComparer, so
    /// an event can be compared under default rules or under caller-supplied ones. Equality,
    /// hashing and ordering all branch on _tag rather than testing runtime types, so the tag each
    /// subclass passes to the base constructor must match the subclass those methods cast to. The
    /// Auto layout lets the runtime arrange fields, and the debugger text comes from
    /// __DebugDisplay.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class SyntheticEvent : IEquatable<SyntheticEvent>, IStructuralEquatable, IComparable<SyntheticEvent>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Case number, from 0 to 19, fixed by the nested subclass's constructor; being readonly,
        /// an event never changes case after creation. Tag, every Is… property, the CompareTo
        /// overloads, GetHashCode and Equals all read it, and CompareTo subtracts it, so this
        /// number is also the sort order between cases. It is hidden from the debugger's member
        /// list because Tag exposes the same value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        /// <summary>
        /// Internal, so only code in this assembly can create cases; each nested subclass calls it
        /// with its own fixed number. The DynamicDependency attribute asks the IL trimmer to keep
        /// SyntheticEvent's fields, properties and nested types whenever this constructor is kept,
        /// so reflection-based formatting such as ToString still finds the case classes and their
        /// Item properties in trimmed builds.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
        [DebuggerNonUserCode]
        internal SyntheticEvent(int _tag)
        {
            // Set here once; no other member assigns _tag.
            this._tag = _tag;
        }

        /// <summary>
        /// Builds the tag 0 case around item, stored as given with no null check. Tag 0 is the
        /// smallest, so under every CompareTo overload a StructureChanged event sorts before all
        /// nineteen other cases, and GetHashCode adds a tag offset of 0 for it, leaving only the
        /// constant and the payload hash.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        [DebuggerNonUserCode]
        public static SyntheticEvent NewStructureChanged(StructureChangedEvent item)
        {
            return new StructureChanged(item);
        }

        /// <summary>
        /// True only for events built by NewStructureChanged, because that case's constructor is
        /// the only one passing 0. After this returns true, casting to
        /// SyntheticEvent.StructureChanged cannot fail and its Item is a StructureChangedEvent.
        /// Hidden from debugger views together with the other nineteen flags.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsStructureChanged
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag == 0;
            }
        }

        /// <summary>
        /// Builds the tag 1 case. A StructureInverted event sorts directly after StructureChanged
        /// and before CalendarEdited: against a tag 0 event CompareTo returns exactly 1, against a
        /// tag 2 event exactly -1. Its hash offset is (1 &lt;&lt; 6) + (1 &gt;&gt; 2) = 64 + 0 =
        /// 64.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        [DebuggerNonUserCode]
        public static SyntheticEvent NewStructureInverted(StructureInvertedEvent item)
        {
            return new StructureInverted(item);
        }

        /// <summary>
        /// Compares _tag with 1. Only the StructureInverted constructor passes 1, so a true result
        /// makes the cast to SyntheticEvent.StructureInverted valid; testing Tag == 1 gives the
        /// same answer.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsStructureInverted
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag == 1;
            }
        }

        /// <summary>
        /// Builds the tag 2 case from a CalendarEditedEvent. Because differing tags are ordered by
        /// subtraction, comparing it with a tag 19 event returns 2 - 19 = -17 without looking at
        /// either payload. Its hash offset is (2 &lt;&lt; 6) + (2 &gt;&gt; 2) = 128.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        [DebuggerNonUserCode]
        public static SyntheticEvent NewCalendarEdited(CalendarEditedEvent item)
        {
            return new CalendarEdited(item);
        }

        /// <summary>
        /// True exactly when _tag is 2, which only the CalendarEdited constructor sets; callers use
        /// it before casting to reach the CalendarEditedEvent in Item.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsCalendarEdited
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag == 2;
            }
        }

        /// <summary>
        /// Builds the tag 3 case. The case is named CalendarReassigned while its payload type is
        /// ActivityCalendarReassignedEvent, so code that matches on case names and code that
        /// handles payload types have to map between the two names. Its hash offset is (3 &lt;&lt;
        /// 6) + (3 &gt;&gt; 2) = 192.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        [DebuggerNonUserCode]
        public static SyntheticEvent NewCalendarReassigned(ActivityCalendarReassignedEvent item)
        {
            return new CalendarReassigned(item);
        }

        /// <summary>
        /// Checks for tag 3. When true, cast to SyntheticEvent.CalendarReassigned (not a class
        /// named after the payload) to read the ActivityCalendarReassignedEvent in Item.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsCalendarReassigned
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag == 3;
            }
        }

        /// <summary>
        /// Builds the tag 4 case. Tag 4 is the first whose hash offset picks up the n &gt;&gt; 2
        /// term: (4 &lt;&lt; 6) + (4 &gt;&gt; 2) = 256 + 1 = 257. It sorts after CalendarReassigned
        /// and before ConstraintChanged.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
        [DebuggerNonUserCode]
        public static SyntheticEvent NewActivityTypeChanged(ActivityTypeChangedEvent item)
        {
            return new ActivityTypeChanged(item);
        }

        /// <summary>
        /// Tag 4 test. Only ActivityTypeChanged passes 4 to the base constructor, so true means the
        /// event is that subclass and Item holds an ActivityTypeChangedEvent.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsActivityTypeChanged
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag == 4;
            }
        }

        /// <summary>
        /// Builds the tag 5 case. It sorts after ActivityTypeChanged (4) and before
        /// ActualStartImproperlyChanged (6); against ForecastDurationChanged (8) CompareTo returns
        /// 5 - 8 = -3. Hash offset: (5 &lt;&lt; 6) + (5 &gt;&gt; 2) = 320 + 1 = 321.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
        [DebuggerNonUserCode]
        public static SyntheticEvent NewConstraintChanged(ConstraintChangedEvent item)
        {
            return new ConstraintChanged(item);
        }

        /// <summary>
        /// True for tag 5 only, that is for events made by NewConstraintChanged or otherwise built
        /// through the ConstraintChanged constructor inside this assembly.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsConstraintChanged
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag == 5;
            }
        }

        /// <summary>
        /// Builds the tag 6 case. Against a LagChanged event (tag 14) CompareTo returns 6 - 14 = -8
        /// without consulting the payloads. Hash offset: (6 &lt;&lt; 6) + (6 &gt;&gt; 2) = 384 + 1
        /// = 385.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
        [DebuggerNonUserCode]
        public static SyntheticEvent NewActualStartImproperlyChanged(ActualStartImproperlyChangedEvent item)
        {
            return new ActualStartImproperlyChanged(item);
        }

        /// <summary>
        /// Tag 6 test; a true result guarantees the cast to
        /// SyntheticEvent.ActualStartImproperlyChanged and an ActualStartImproperlyChangedEvent
        /// payload.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsActualStartImproperlyChanged
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag == 6;
            }
        }

        /// <summary>
        /// Builds the tag 7 case. It sorts immediately after ActualStartImproperlyChanged, against
        /// which CompareTo returns 7 - 6 = 1. Hash offset: (7 &lt;&lt; 6) + (7 &gt;&gt; 2) = 448 +
        /// 1 = 449.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
        [DebuggerNonUserCode]
        public static SyntheticEvent NewActualFinishImproperlyChanged(ActualFinishImproperlyChangedEvent item)
        {
            return new ActualFinishImproperlyChanged(item);
        }

        /// <summary>
        /// Compares _tag with 7; only the ActualFinishImproperlyChanged constructor passes that
        /// value.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsActualFinishImproperlyChanged
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag == 7;
            }
        }

        /// <summary>
        /// Builds the tag 8 case. Its hash offset is (8 &lt;&lt; 6) + (8 &gt;&gt; 2) = 512 + 2 =
        /// 514, the first offset where the n &gt;&gt; 2 term reaches 2. It sorts between
        /// ConstraintChanged-era cases below 8 and SuspendResumeChanged at 9.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
        [DebuggerNonUserCode]
        public static SyntheticEvent NewForecastDurationChanged(ForecastDurationChangedEvent item)
        {
            return new ForecastDurationChanged(item);
        }

        /// <summary>
        /// True only for tag 8, after which the cast to SyntheticEvent.ForecastDurationChanged is
        /// safe and Item yields a ForecastDurationChangedEvent.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsForecastDurationChanged
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag == 8;
            }
        }

        /// <summary>
        /// Builds the tag 9 case. Against a StructureChanged event (tag 0) CompareTo returns 9, and
        /// against ProgressedSchedulingModeChanged (19) it returns -10. Hash offset: (9 &lt;&lt; 6)
        /// + (9 &gt;&gt; 2) = 576 + 2 = 578.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
        [DebuggerNonUserCode]
        public static SyntheticEvent NewSuspendResumeChanged(SuspendResumeChangedEvent item)
        {
            return new SuspendResumeChanged(item);
        }

        /// <summary>
        /// Tag 9 test; equivalent to Tag == 9 and to the runtime type being
        /// SyntheticEvent.SuspendResumeChanged.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsSuspendResumeChanged
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag == 9;
            }
        }

        /// <summary>
        /// Builds the tag 10 case. Against ActivityNameChanged (11) CompareTo returns -1, so
        /// ActivityWbsNodeChanged events precede those in any sort. Hash offset: (10 &lt;&lt; 6) +
        /// (10 &gt;&gt; 2) = 640 + 2 = 642.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
        [DebuggerNonUserCode]
        public static SyntheticEvent NewActivityWbsNodeChanged(ActivityWbsNodeChangedEvent item)
        {
            return new ActivityWbsNodeChanged(item);
        }

        /// <summary>
        /// True exactly when _tag is 10, which only the ActivityWbsNodeChanged constructor sets.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsActivityWbsNodeChanged
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag == 10;
            }
        }

        /// <summary>
        /// Builds the tag 11 case from an ActivityNameChangedEvent. Hash offset: (11 &lt;&lt; 6) +
        /// (11 &gt;&gt; 2) = 704 + 2 = 706. It sorts after ActivityWbsNodeChanged and before
        /// ActivityExternalEarlyStartChanged.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
        [DebuggerNonUserCode]
        public static SyntheticEvent NewActivityNameChanged(ActivityNameChangedEvent item)
        {
            return new ActivityNameChanged(item);
        }

        /// <summary>
        /// Tag 11 test; use it before casting to SyntheticEvent.ActivityNameChanged to read Item.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsActivityNameChanged
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag == 11;
            }
        }

        /// <summary>
        /// Builds the tag 12 case. Hash offset: (12 &lt;&lt; 6) + (12 &gt;&gt; 2) = 768 + 3 = 771,
        /// where the n &gt;&gt; 2 term first reaches 3. Against tag 13,
        /// ActivityExternalPredecessorModified, CompareTo returns -1.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
        [DebuggerNonUserCode]
        public static SyntheticEvent NewActivityExternalEarlyStartChanged(ActivityExternalEarlyStartChangedEvent item)
        {
            return new ActivityExternalEarlyStartChanged(item);
        }

        /// <summary>
        /// Compares _tag with 12; a true result means Item is an
        /// ActivityExternalEarlyStartChangedEvent once the event is cast to its subclass.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsActivityExternalEarlyStartChanged
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag == 12;
            }
        }

        /// <summary>
        /// Builds the tag 13 case. Against WbsNodeNameChanged (16) CompareTo returns 13 - 16 = -3.
        /// Hash offset: (13 &lt;&lt; 6) + (13 &gt;&gt; 2) = 832 + 3 = 835.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
        [DebuggerNonUserCode]
        public static SyntheticEvent NewActivityExternalPredecessorModified(ActivityExternalPredecessorModifiedEvent item)
        {
            return new ActivityExternalPredecessorModified(item);
        }

        /// <summary>
        /// True only for tag 13, set solely by the ActivityExternalPredecessorModified constructor.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsActivityExternalPredecessorModified
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag == 13;
            }
        }

        /// <summary>
        /// Builds the tag 14 case. Against CalendarEdited (2) CompareTo returns 14 - 2 = 12;
        /// callers must read only the sign, not expect -1, 0 or 1. Hash offset: (14 &lt;&lt; 6) +
        /// (14 &gt;&gt; 2) = 896 + 3 = 899.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
        [DebuggerNonUserCode]
        public static SyntheticEvent NewLagChanged(LagChangedEvent item)
        {
            return new LagChanged(item);
        }

        /// <summary>
        /// Tag 14 test, matching only events built by NewLagChanged or the LagChanged constructor.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsLagChanged
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag == 14;
            }
        }

        /// <summary>
        /// Builds the tag 15 case from a WbsNodeAddedOrRemovedEvent; one tag covers this whole
        /// case, so anything that tells instances apart lies in the payload. Hash offset: (15
        /// &lt;&lt; 6) + (15 &gt;&gt; 2) = 960 + 3 = 963.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 15)]
        [DebuggerNonUserCode]
        public static SyntheticEvent NewWbsNodeAddedOrRemoved(WbsNodeAddedOrRemovedEvent item)
        {
            return new WbsNodeAddedOrRemoved(item);
        }

        /// <summary>
        /// Compares _tag with 15; when true, the cast to SyntheticEvent.WbsNodeAddedOrRemoved is
        /// safe.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsWbsNodeAddedOrRemoved
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag == 15;
            }
        }

        /// <summary>
        /// Builds the tag 16 case. Hash offset: (16 &lt;&lt; 6) + (16 &gt;&gt; 2) = 1024 + 4 =
        /// 1028, the first where the n &gt;&gt; 2 term reaches 4. It sorts after
        /// WbsNodeAddedOrRemoved and before StartToStartLagModeChanged.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 16)]
        [DebuggerNonUserCode]
        public static SyntheticEvent NewWbsNodeNameChanged(WbsNodeNameChangedEvent item)
        {
            return new WbsNodeNameChanged(item);
        }

        /// <summary>
        /// True exactly for tag 16; Item on the cast subclass then holds a WbsNodeNameChangedEvent.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsWbsNodeNameChanged
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag == 16;
            }
        }

        /// <summary>
        /// Builds the tag 17 case. Against LagChanged (14) CompareTo returns 3. Hash offset: (17
        /// &lt;&lt; 6) + (17 &gt;&gt; 2) = 1088 + 4 = 1092.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 17)]
        [DebuggerNonUserCode]
        public static SyntheticEvent NewStartToStartLagModeChanged(StartToStartLagModeChangedEvent item)
        {
            return new StartToStartLagModeChanged(item);
        }

        /// <summary>
        /// Tag 17 test; only the StartToStartLagModeChanged constructor passes 17.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsStartToStartLagModeChanged
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag == 17;
            }
        }

        /// <summary>
        /// Builds the tag 18 case. It sorts second to last, just before
        /// ProgressedSchedulingModeChanged, against which CompareTo returns -1. Hash offset: (18
        /// &lt;&lt; 6) + (18 &gt;&gt; 2) = 1152 + 4 = 1156.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 18)]
        [DebuggerNonUserCode]
        public static SyntheticEvent NewAreExternalRelationshipsActiveChanged(AreExternalRelationshipsActiveChangedEvent item)
        {
            return new AreExternalRelationshipsActiveChanged(item);
        }

        /// <summary>
        /// True only for tag 18, after which the cast to
        /// SyntheticEvent.AreExternalRelationshipsActiveChanged cannot fail.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsAreExternalRelationshipsActiveChanged
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag == 18;
            }
        }

        /// <summary>
        /// Builds the tag 19 case, the highest tag, so it sorts after every other case; against
        /// StructureChanged (0) CompareTo returns 19, the largest difference possible. Hash offset:
        /// (19 &lt;&lt; 6) + (19 &gt;&gt; 2) = 1216 + 4 = 1220.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 19)]
        [DebuggerNonUserCode]
        public static SyntheticEvent NewProgressedSchedulingModeChanged(ProgressedSchedulingModeChangedEvent item)
        {
            return new ProgressedSchedulingModeChanged(item);
        }

        /// <summary>
        /// Compares _tag with 19; the last of the twenty flags, matching only events built by
        /// NewProgressedSchedulingModeChanged or its subclass constructor.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsProgressedSchedulingModeChanged
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag == 19;
            }
        }

        /// <summary>
        /// Exposes the case number 0 to 19. A switch on Tag is an alternative to testing the Is…
        /// properties one after another, and the comparison and hashing methods branch on it. It is
        /// hidden from debugger views because the debugger display already names the case.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag;
            }
        }

        /// <summary>
        /// Supplies the text for the DebuggerDisplay attributes on the base and on every case
        /// class, which call it by name; the "nq" there drops the surrounding quotes. It formats
        /// through FSharp.Core's structured printer like ToString, differing only in the format
        /// flags passed.
        /// </summary>
        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            // A new PrintfFormat and formatter are built on every call and then applied to this
            // event.
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<SyntheticEvent, string>, Unit, string, string>("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// Formats the event with FSharp.Core's structured "%+A" printer, which inspects the case
        /// and its Item by reflection; this is why the DynamicDependency attributes keep the nested
        /// types and properties. Each call constructs a fresh PrintfFormat, so the method is not
        /// cheap to call in tight loops.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<SyntheticEvent, string>, Unit, string, string>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders events first by case tag, then by payload. A non-null event against null returns
        /// 1, null against a non-null event returns -1, and two nulls return 0. Different tags
        /// return the plain difference; for example, LagChanged (14) against CalendarEdited (2)
        /// yields 12, so callers must test only the sign. Equal tags cast both sides to the shared
        /// subclass and return the payload's CompareTo under LanguagePrimitives.GenericComparer.
        /// </summary>
        public int CompareTo(SyntheticEvent obj)
        {
            object thisVal = this;
            object otherVal = obj;
            if ((SyntheticEvent)thisVal != null)
            {
                if ((SyntheticEvent)otherVal != null)
                {
                    // Both tags come straight from the field. Since every constructor passes a
                    // value from 0 to 19, the subtraction in the final else ranges over -19 to 19
                    // and cannot overflow.
                    int num = this._tag;
                    int num2 = obj._tag;
                    if (num == num2)
                    {
                        // Here tag equals num and num2. The ladder tests 0, 1, 2 and so on up to
                        // 19, and each else holds the branch for the tag just tested, so the
                        // branches appear in reverse order: the innermost else handles 19 and the
                        // outermost else handles 0.
                        int tag = Tag;
                        if (tag != 0)
                        {
                            if (tag != 1)
                            {
                                if (tag != 2)
                                {
                                    if (tag != 3)
                                    {
                                        if (tag != 4)
                                        {
                                            if (tag != 5)
                                            {
                                                if (tag != 6)
                                                {
                                                    if (tag != 7)
                                                    {
                                                        if (tag != 8)
                                                        {
                                                            if (tag != 9)
                                                            {
                                                                if (tag != 10)
                                                                {
                                                                    if (tag != 11)
                                                                    {
                                                                        if (tag != 12)
                                                                        {
                                                                            if (tag != 13)
                                                                            {
                                                                                if (tag != 14)
                                                                                {
                                                                                    if (tag != 15)
                                                                                    {
                                                                                        if (tag != 16)
                                                                                        {
                                                                                            if (tag != 17)
                                                                                            {
                                                                                                if (tag != 18)
                                                                                                {
                                                                                                    if (tag != 19)
                                                                                                    {
                                                                                                        StructureChanged structureChanged = (StructureChanged)this;
                                                                                                        StructureChanged structureChanged2 = (StructureChanged)obj;
                                                                                                        IComparer genericComparer = LanguagePrimitives.GenericComparer;
                                                                                                        StructureChangedEvent item = structureChanged.item;
                                                                                                        StructureChangedEvent item2 = structureChanged2.item;
                                                                                                        return item.CompareTo(item2, genericComparer);
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        // Tag 19: both sides are
                                                                                                        // ProgressedSchedulingModeChanged, and the cast of
                                                                                                        // obj is safe because num == num2 was checked before
                                                                                                        // the ladder. The payload's CompareTo with
                                                                                                        // LanguagePrimitives.GenericComparer decides the
                                                                                                        // result.
                                                                                                        ProgressedSchedulingModeChanged progressedSchedulingModeChanged = (ProgressedSchedulingModeChanged)this;
                                                                                                        ProgressedSchedulingModeChanged progressedSchedulingModeChanged2 = (ProgressedSchedulingModeChanged)obj;
                                                                                                        IComparer genericComparer2 = LanguagePrimitives.GenericComparer;
                                                                                                        ProgressedSchedulingModeChangedEvent item3 = progressedSchedulingModeChanged.item;
                                                                                                        ProgressedSchedulingModeChangedEvent item4 = progressedSchedulingModeChanged2.item;
                                                                                                        return item3.CompareTo(item4, genericComparer2);
                                                                                                    }
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    // Tag 18: ordering among
                                                                                                    // AreExternalRelationshipsActiveChanged events is
                                                                                                    // left entirely to the payload. A 0 here means the
                                                                                                    // payloads compare equal, not that the two events
                                                                                                    // are the same object.
                                                                                                    AreExternalRelationshipsActiveChanged areExternalRelationshipsActiveChanged = (AreExternalRelationshipsActiveChanged)this;
                                                                                                    AreExternalRelationshipsActiveChanged areExternalRelationshipsActiveChanged2 = (AreExternalRelationshipsActiveChanged)obj;
                                                                                                    IComparer genericComparer3 = LanguagePrimitives.GenericComparer;
                                                                                                    AreExternalRelationshipsActiveChangedEvent item5 = areExternalRelationshipsActiveChanged.item;
                                                                                                    AreExternalRelationshipsActiveChangedEvent item6 = areExternalRelationshipsActiveChanged2.item;
                                                                                                    return item5.CompareTo(item6, genericComparer3);
                                                                                                }
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                // Tag 17: the result of
                                                                                                // StartToStartLagModeChangedEvent.CompareTo is
                                                                                                // returned unchanged, so its sign convention becomes
                                                                                                // this method's for this case.
                                                                                                StartToStartLagModeChanged startToStartLagModeChanged = (StartToStartLagModeChanged)this;
                                                                                                StartToStartLagModeChanged startToStartLagModeChanged2 = (StartToStartLagModeChanged)obj;
                                                                                                IComparer genericComparer4 = LanguagePrimitives.GenericComparer;
                                                                                                StartToStartLagModeChangedEvent item7 = startToStartLagModeChanged.item;
                                                                                                StartToStartLagModeChangedEvent item8 = startToStartLagModeChanged2.item;
                                                                                                return item7.CompareTo(item8, genericComparer4);
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            // Tag 16: two WbsNodeNameChanged events reach here;
                                                                                            // their payloads are read from the internal item
                                                                                            // fields rather than through the Item property.
                                                                                            WbsNodeNameChanged wbsNodeNameChanged = (WbsNodeNameChanged)this;
                                                                                            WbsNodeNameChanged wbsNodeNameChanged2 = (WbsNodeNameChanged)obj;
                                                                                            IComparer genericComparer5 = LanguagePrimitives.GenericComparer;
                                                                                            WbsNodeNameChangedEvent item9 = wbsNodeNameChanged.item;
                                                                                            WbsNodeNameChangedEvent item10 = wbsNodeNameChanged2.item;
                                                                                            return item9.CompareTo(item10, genericComparer5);
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        // Tag 15: WbsNodeAddedOrRemoved events compare
                                                                                        // purely on their payloads; the tag has already
                                                                                        // ruled out every other case.
                                                                                        WbsNodeAddedOrRemoved wbsNodeAddedOrRemoved = (WbsNodeAddedOrRemoved)this;
                                                                                        WbsNodeAddedOrRemoved wbsNodeAddedOrRemoved2 = (WbsNodeAddedOrRemoved)obj;
                                                                                        IComparer genericComparer6 = LanguagePrimitives.GenericComparer;
                                                                                        WbsNodeAddedOrRemovedEvent item11 = wbsNodeAddedOrRemoved.item;
                                                                                        WbsNodeAddedOrRemovedEvent item12 = wbsNodeAddedOrRemoved2.item;
                                                                                        return item11.CompareTo(item12, genericComparer6);
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    // Tag 14: for two LagChanged events the outcome is
                                                                                    // LagChangedEvent.CompareTo(other, GenericComparer),
                                                                                    // with no extra tie-breaking if it returns 0.
                                                                                    LagChanged lagChanged = (LagChanged)this;
                                                                                    LagChanged lagChanged2 = (LagChanged)obj;
                                                                                    IComparer genericComparer7 = LanguagePrimitives.GenericComparer;
                                                                                    LagChangedEvent item13 = lagChanged.item;
                                                                                    LagChangedEvent item14 = lagChanged2.item;
                                                                                    return item13.CompareTo(item14, genericComparer7);
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                // Tag 13: the comparer handed to
                                                                                // ActivityExternalPredecessorModifiedEvent is always
                                                                                // LanguagePrimitives.GenericComparer in this
                                                                                // overload; use CompareTo(object, IComparer) to
                                                                                // supply another.
                                                                                ActivityExternalPredecessorModified activityExternalPredecessorModified = (ActivityExternalPredecessorModified)this;
                                                                                ActivityExternalPredecessorModified activityExternalPredecessorModified2 = (ActivityExternalPredecessorModified)obj;
                                                                                IComparer genericComparer8 = LanguagePrimitives.GenericComparer;
                                                                                ActivityExternalPredecessorModifiedEvent item15 = activityExternalPredecessorModified.item;
                                                                                ActivityExternalPredecessorModifiedEvent item16 = activityExternalPredecessorModified2.item;
                                                                                return item15.CompareTo(item16, genericComparer8);
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            // Tag 12: both casts target
                                                                            // ActivityExternalEarlyStartChanged, which the
                                                                            // matching tag guarantees.
                                                                            ActivityExternalEarlyStartChanged activityExternalEarlyStartChanged = (ActivityExternalEarlyStartChanged)this;
                                                                            ActivityExternalEarlyStartChanged activityExternalEarlyStartChanged2 = (ActivityExternalEarlyStartChanged)obj;
                                                                            IComparer genericComparer9 = LanguagePrimitives.GenericComparer;
                                                                            ActivityExternalEarlyStartChangedEvent item17 = activityExternalEarlyStartChanged.item;
                                                                            ActivityExternalEarlyStartChangedEvent item18 = activityExternalEarlyStartChanged2.item;
                                                                            return item17.CompareTo(item18, genericComparer9);
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        // Tag 11: ActivityNameChanged events are ordered by
                                                                        // their payloads alone.
                                                                        ActivityNameChanged activityNameChanged = (ActivityNameChanged)this;
                                                                        ActivityNameChanged activityNameChanged2 = (ActivityNameChanged)obj;
                                                                        IComparer genericComparer10 = LanguagePrimitives.GenericComparer;
                                                                        ActivityNameChangedEvent item19 = activityNameChanged.item;
                                                                        ActivityNameChangedEvent item20 = activityNameChanged2.item;
                                                                        return item19.CompareTo(item20, genericComparer10);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Tag 10: the payload comparison for
                                                                    // ActivityWbsNodeChanged; its result, including any
                                                                    // value other than -1, 0 or 1, is passed through as
                                                                    // is.
                                                                    ActivityWbsNodeChanged activityWbsNodeChanged = (ActivityWbsNodeChanged)this;
                                                                    ActivityWbsNodeChanged activityWbsNodeChanged2 = (ActivityWbsNodeChanged)obj;
                                                                    IComparer genericComparer11 = LanguagePrimitives.GenericComparer;
                                                                    ActivityWbsNodeChangedEvent item21 = activityWbsNodeChanged.item;
                                                                    ActivityWbsNodeChangedEvent item22 = activityWbsNodeChanged2.item;
                                                                    return item21.CompareTo(item22, genericComparer11);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Tag 9: both sides are SuspendResumeChanged; the
                                                                // order between them is whatever
                                                                // SuspendResumeChangedEvent.CompareTo reports under
                                                                // GenericComparer.
                                                                SuspendResumeChanged suspendResumeChanged = (SuspendResumeChanged)this;
                                                                SuspendResumeChanged suspendResumeChanged2 = (SuspendResumeChanged)obj;
                                                                IComparer genericComparer12 = LanguagePrimitives.GenericComparer;
                                                                SuspendResumeChangedEvent item23 = suspendResumeChanged.item;
                                                                SuspendResumeChangedEvent item24 = suspendResumeChanged2.item;
                                                                return item23.CompareTo(item24, genericComparer12);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Tag 8: ForecastDurationChanged events compare by
                                                            // payload; the case tag no longer affects the
                                                            // result.
                                                            ForecastDurationChanged forecastDurationChanged = (ForecastDurationChanged)this;
                                                            ForecastDurationChanged forecastDurationChanged2 = (ForecastDurationChanged)obj;
                                                            IComparer genericComparer13 = LanguagePrimitives.GenericComparer;
                                                            ForecastDurationChangedEvent item25 = forecastDurationChanged.item;
                                                            ForecastDurationChangedEvent item26 = forecastDurationChanged2.item;
                                                            return item25.CompareTo(item26, genericComparer13);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Tag 7: the comparison falls to
                                                        // ActualFinishImproperlyChangedEvent.CompareTo with
                                                        // GenericComparer.
                                                        ActualFinishImproperlyChanged actualFinishImproperlyChanged = (ActualFinishImproperlyChanged)this;
                                                        ActualFinishImproperlyChanged actualFinishImproperlyChanged2 = (ActualFinishImproperlyChanged)obj;
                                                        IComparer genericComparer14 = LanguagePrimitives.GenericComparer;
                                                        ActualFinishImproperlyChangedEvent item27 = actualFinishImproperlyChanged.item;
                                                        ActualFinishImproperlyChangedEvent item28 = actualFinishImproperlyChanged2.item;
                                                        return item27.CompareTo(item28, genericComparer14);
                                                    }
                                                }
                                                else
                                                {
                                                    // Tag 6: ActualStartImproperlyChanged payloads are
                                                    // compared; the same code appears in the other two
                                                    // CompareTo overloads and must be kept in step with
                                                    // them.
                                                    ActualStartImproperlyChanged actualStartImproperlyChanged = (ActualStartImproperlyChanged)this;
                                                    ActualStartImproperlyChanged actualStartImproperlyChanged2 = (ActualStartImproperlyChanged)obj;
                                                    IComparer genericComparer15 = LanguagePrimitives.GenericComparer;
                                                    ActualStartImproperlyChangedEvent item29 = actualStartImproperlyChanged.item;
                                                    ActualStartImproperlyChangedEvent item30 = actualStartImproperlyChanged2.item;
                                                    return item29.CompareTo(item30, genericComparer15);
                                                }
                                            }
                                            else
                                            {
                                                // Tag 5: ConstraintChanged events reach this branch;
                                                // ordering depends only on
                                                // ConstraintChangedEvent.CompareTo.
                                                ConstraintChanged constraintChanged = (ConstraintChanged)this;
                                                ConstraintChanged constraintChanged2 = (ConstraintChanged)obj;
                                                IComparer genericComparer16 = LanguagePrimitives.GenericComparer;
                                                ConstraintChangedEvent item31 = constraintChanged.item;
                                                ConstraintChangedEvent item32 = constraintChanged2.item;
                                                return item31.CompareTo(item32, genericComparer16);
                                            }
                                        }
                                        else
                                        {
                                            // Tag 4: the payload comparison for
                                            // ActivityTypeChanged, with GenericComparer passed in.
                                            ActivityTypeChanged activityTypeChanged = (ActivityTypeChanged)this;
                                            ActivityTypeChanged activityTypeChanged2 = (ActivityTypeChanged)obj;
                                            IComparer genericComparer17 = LanguagePrimitives.GenericComparer;
                                            ActivityTypeChangedEvent item33 = activityTypeChanged.item;
                                            ActivityTypeChangedEvent item34 = activityTypeChanged2.item;
                                            return item33.CompareTo(item34, genericComparer17);
                                        }
                                    }
                                    else
                                    {
                                        // Tag 3: the subclass is CalendarReassigned, but the
                                        // payload compared is an ActivityCalendarReassignedEvent.
                                        CalendarReassigned calendarReassigned = (CalendarReassigned)this;
                                        CalendarReassigned calendarReassigned2 = (CalendarReassigned)obj;
                                        IComparer genericComparer18 = LanguagePrimitives.GenericComparer;
                                        ActivityCalendarReassignedEvent item35 = calendarReassigned.item;
                                        ActivityCalendarReassignedEvent item36 = calendarReassigned2.item;
                                        return item35.CompareTo(item36, genericComparer18);
                                    }
                                }
                                else
                                {
                                    // Tag 2: CalendarEdited events compare by their
                                    // CalendarEditedEvent payloads.
                                    CalendarEdited calendarEdited = (CalendarEdited)this;
                                    CalendarEdited calendarEdited2 = (CalendarEdited)obj;
                                    IComparer genericComparer19 = LanguagePrimitives.GenericComparer;
                                    CalendarEditedEvent item37 = calendarEdited.item;
                                    CalendarEditedEvent item38 = calendarEdited2.item;
                                    return item37.CompareTo(item38, genericComparer19);
                                }
                            }
                            else
                            {
                                // Tag 1: StructureInverted payloads decide the order between two
                                // StructureInverted events.
                                StructureInverted structureInverted = (StructureInverted)this;
                                StructureInverted structureInverted2 = (StructureInverted)obj;
                                IComparer genericComparer20 = LanguagePrimitives.GenericComparer;
                                StructureInvertedEvent item39 = structureInverted.item;
                                StructureInvertedEvent item40 = structureInverted2.item;
                                return item39.CompareTo(item40, genericComparer20);
                            }
                        }
                        else
                        {
                            // Tag 0, the outermost else: both sides are StructureChanged and their
                            // StructureChangedEvent payloads are compared under GenericComparer.
                            StructureChanged structureChanged3 = (StructureChanged)this;
                            StructureChanged structureChanged4 = (StructureChanged)obj;
                            IComparer genericComparer21 = LanguagePrimitives.GenericComparer;
                            StructureChangedEvent item41 = structureChanged3.item;
                            StructureChangedEvent item42 = structureChanged4.item;
                            return item41.CompareTo(item42, genericComparer21);
                        }
                    }
                    else
                    {
                        // Tags differ, so the sign alone carries the order and the payloads are
                        // never examined; for example, ConstraintChanged (5) against
                        // ForecastDurationChanged (8) returns -3.
                        return num - num2;
                    }
                }
                else
                {
                    // A non-null event compared with null is greater, the same rule as in the
                    // other two CompareTo overloads.
                    return 1;
                }
            }
            else if ((SyntheticEvent)otherVal != null)
            {
                // Reached only with a null receiver and a non-null argument: null sorts first.
                return -1;
            }
            else
            {
                // Both sides null compare as equal.
                return 0;
            }
        }

        /// <summary>
        /// Non-generic IComparable entry. It repeats the tag-then-payload logic of
        /// CompareTo(SyntheticEvent) rather than calling it, also with
        /// LanguagePrimitives.GenericComparer for payloads, so the two overloads give the same
        /// result for the same pair; a change to one must be copied into the other.
        /// </summary>
        public int CompareTo(object obj)
        {
            // A direct cast, not "as": a null argument becomes a null event and compares as 1
            // below, while an object of any other type throws InvalidCastException instead of
            // returning a value.
            SyntheticEvent syntheticEvent = (SyntheticEvent)obj;
            object thisVal = this;
            object otherVal = syntheticEvent;
            if ((SyntheticEvent)thisVal != null)
            {
                if ((SyntheticEvent)otherVal != null)
                {
                    int num = this._tag;
                    int num2 = syntheticEvent._tag;
                    if (num == num2)
                    {
                        // Same reverse-ordered ladder as in CompareTo(SyntheticEvent): the
                        // innermost else handles tag 19 and the outermost else handles tag 0.
                        int tag = Tag;
                        if (tag != 0)
                        {
                            if (tag != 1)
                            {
                                if (tag != 2)
                                {
                                    if (tag != 3)
                                    {
                                        if (tag != 4)
                                        {
                                            if (tag != 5)
                                            {
                                                if (tag != 6)
                                                {
                                                    if (tag != 7)
                                                    {
                                                        if (tag != 8)
                                                        {
                                                            if (tag != 9)
                                                            {
                                                                if (tag != 10)
                                                                {
                                                                    if (tag != 11)
                                                                    {
                                                                        if (tag != 12)
                                                                        {
                                                                            if (tag != 13)
                                                                            {
                                                                                if (tag != 14)
                                                                                {
                                                                                    if (tag != 15)
                                                                                    {
                                                                                        if (tag != 16)
                                                                                        {
                                                                                            if (tag != 17)
                                                                                            {
                                                                                                if (tag != 18)
                                                                                                {
                                                                                                    if (tag != 19)
                                                                                                    {
                                                                                                        StructureChanged structureChanged = (StructureChanged)thisVal;
                                                                                                        StructureChanged structureChanged2 = (StructureChanged)syntheticEvent;
                                                                                                        IComparer genericComparer = LanguagePrimitives.GenericComparer;
                                                                                                        StructureChangedEvent item = structureChanged.item;
                                                                                                        StructureChangedEvent item2 = structureChanged2.item;
                                                                                                        return item.CompareTo(item2, genericComparer);
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        // Tag 19: casts this (through thisVal) and the
                                                                                                        // converted argument to
                                                                                                        // ProgressedSchedulingModeChanged and compares
                                                                                                        // payloads with GenericComparer.
                                                                                                        ProgressedSchedulingModeChanged progressedSchedulingModeChanged = (ProgressedSchedulingModeChanged)thisVal;
                                                                                                        ProgressedSchedulingModeChanged progressedSchedulingModeChanged2 = (ProgressedSchedulingModeChanged)syntheticEvent;
                                                                                                        IComparer genericComparer2 = LanguagePrimitives.GenericComparer;
                                                                                                        ProgressedSchedulingModeChangedEvent item3 = progressedSchedulingModeChanged.item;
                                                                                                        ProgressedSchedulingModeChangedEvent item4 = progressedSchedulingModeChanged2.item;
                                                                                                        return item3.CompareTo(item4, genericComparer2);
                                                                                                    }
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    AreExternalRelationshipsActiveChanged areExternalRelationshipsActiveChanged = (AreExternalRelationshipsActiveChanged)thisVal;
                                                                                                    AreExternalRelationshipsActiveChanged areExternalRelationshipsActiveChanged2 = (AreExternalRelationshipsActiveChanged)syntheticEvent;
                                                                                                    IComparer genericComparer3 = LanguagePrimitives.GenericComparer;
                                                                                                    AreExternalRelationshipsActiveChangedEvent item5 = areExternalRelationshipsActiveChanged.item;
                                                                                                    AreExternalRelationshipsActiveChangedEvent item6 = areExternalRelationshipsActiveChanged2.item;
                                                                                                    return item5.CompareTo(item6, genericComparer3);
                                                                                                }
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                StartToStartLagModeChanged startToStartLagModeChanged = (StartToStartLagModeChanged)thisVal;
                                                                                                StartToStartLagModeChanged startToStartLagModeChanged2 = (StartToStartLagModeChanged)syntheticEvent;
                                                                                                IComparer genericComparer4 = LanguagePrimitives.GenericComparer;
                                                                                                StartToStartLagModeChangedEvent item7 = startToStartLagModeChanged.item;
                                                                                                StartToStartLagModeChangedEvent item8 = startToStartLagModeChanged2.item;
                                                                                                return item7.CompareTo(item8, genericComparer4);
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            WbsNodeNameChanged wbsNodeNameChanged = (WbsNodeNameChanged)thisVal;
                                                                                            WbsNodeNameChanged wbsNodeNameChanged2 = (WbsNodeNameChanged)syntheticEvent;
                                                                                            IComparer genericComparer5 = LanguagePrimitives.GenericComparer;
                                                                                            WbsNodeNameChangedEvent item9 = wbsNodeNameChanged.item;
                                                                                            WbsNodeNameChangedEvent item10 = wbsNodeNameChanged2.item;
                                                                                            return item9.CompareTo(item10, genericComparer5);
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        WbsNodeAddedOrRemoved wbsNodeAddedOrRemoved = (WbsNodeAddedOrRemoved)thisVal;
                                                                                        WbsNodeAddedOrRemoved wbsNodeAddedOrRemoved2 = (WbsNodeAddedOrRemoved)syntheticEvent;
                                                                                        IComparer genericComparer6 = LanguagePrimitives.GenericComparer;
                                                                                        WbsNodeAddedOrRemovedEvent item11 = wbsNodeAddedOrRemoved.item;
                                                                                        WbsNodeAddedOrRemovedEvent item12 = wbsNodeAddedOrRemoved2.item;
                                                                                        return item11.CompareTo(item12, genericComparer6);
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    LagChanged lagChanged = (LagChanged)thisVal;
                                                                                    LagChanged lagChanged2 = (LagChanged)syntheticEvent;
                                                                                    IComparer genericComparer7 = LanguagePrimitives.GenericComparer;
                                                                                    LagChangedEvent item13 = lagChanged.item;
                                                                                    LagChangedEvent item14 = lagChanged2.item;
                                                                                    return item13.CompareTo(item14, genericComparer7);
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                ActivityExternalPredecessorModified activityExternalPredecessorModified = (ActivityExternalPredecessorModified)thisVal;
                                                                                ActivityExternalPredecessorModified activityExternalPredecessorModified2 = (ActivityExternalPredecessorModified)syntheticEvent;
                                                                                IComparer genericComparer8 = LanguagePrimitives.GenericComparer;
                                                                                ActivityExternalPredecessorModifiedEvent item15 = activityExternalPredecessorModified.item;
                                                                                ActivityExternalPredecessorModifiedEvent item16 = activityExternalPredecessorModified2.item;
                                                                                return item15.CompareTo(item16, genericComparer8);
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            ActivityExternalEarlyStartChanged activityExternalEarlyStartChanged = (ActivityExternalEarlyStartChanged)thisVal;
                                                                            ActivityExternalEarlyStartChanged activityExternalEarlyStartChanged2 = (ActivityExternalEarlyStartChanged)syntheticEvent;
                                                                            IComparer genericComparer9 = LanguagePrimitives.GenericComparer;
                                                                            ActivityExternalEarlyStartChangedEvent item17 = activityExternalEarlyStartChanged.item;
                                                                            ActivityExternalEarlyStartChangedEvent item18 = activityExternalEarlyStartChanged2.item;
                                                                            return item17.CompareTo(item18, genericComparer9);
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        ActivityNameChanged activityNameChanged = (ActivityNameChanged)thisVal;
                                                                        ActivityNameChanged activityNameChanged2 = (ActivityNameChanged)syntheticEvent;
                                                                        IComparer genericComparer10 = LanguagePrimitives.GenericComparer;
                                                                        ActivityNameChangedEvent item19 = activityNameChanged.item;
                                                                        ActivityNameChangedEvent item20 = activityNameChanged2.item;
                                                                        return item19.CompareTo(item20, genericComparer10);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    ActivityWbsNodeChanged activityWbsNodeChanged = (ActivityWbsNodeChanged)thisVal;
                                                                    ActivityWbsNodeChanged activityWbsNodeChanged2 = (ActivityWbsNodeChanged)syntheticEvent;
                                                                    IComparer genericComparer11 = LanguagePrimitives.GenericComparer;
                                                                    ActivityWbsNodeChangedEvent item21 = activityWbsNodeChanged.item;
                                                                    ActivityWbsNodeChangedEvent item22 = activityWbsNodeChanged2.item;
                                                                    return item21.CompareTo(item22, genericComparer11);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                SuspendResumeChanged suspendResumeChanged = (SuspendResumeChanged)thisVal;
                                                                SuspendResumeChanged suspendResumeChanged2 = (SuspendResumeChanged)syntheticEvent;
                                                                IComparer genericComparer12 = LanguagePrimitives.GenericComparer;
                                                                SuspendResumeChangedEvent item23 = suspendResumeChanged.item;
                                                                SuspendResumeChangedEvent item24 = suspendResumeChanged2.item;
                                                                return item23.CompareTo(item24, genericComparer12);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            ForecastDurationChanged forecastDurationChanged = (ForecastDurationChanged)thisVal;
                                                            ForecastDurationChanged forecastDurationChanged2 = (ForecastDurationChanged)syntheticEvent;
                                                            IComparer genericComparer13 = LanguagePrimitives.GenericComparer;
                                                            ForecastDurationChangedEvent item25 = forecastDurationChanged.item;
                                                            ForecastDurationChangedEvent item26 = forecastDurationChanged2.item;
                                                            return item25.CompareTo(item26, genericComparer13);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        ActualFinishImproperlyChanged actualFinishImproperlyChanged = (ActualFinishImproperlyChanged)thisVal;
                                                        ActualFinishImproperlyChanged actualFinishImproperlyChanged2 = (ActualFinishImproperlyChanged)syntheticEvent;
                                                        IComparer genericComparer14 = LanguagePrimitives.GenericComparer;
                                                        ActualFinishImproperlyChangedEvent item27 = actualFinishImproperlyChanged.item;
                                                        ActualFinishImproperlyChangedEvent item28 = actualFinishImproperlyChanged2.item;
                                                        return item27.CompareTo(item28, genericComparer14);
                                                    }
                                                }
                                                else
                                                {
                                                    ActualStartImproperlyChanged actualStartImproperlyChanged = (ActualStartImproperlyChanged)thisVal;
                                                    ActualStartImproperlyChanged actualStartImproperlyChanged2 = (ActualStartImproperlyChanged)syntheticEvent;
                                                    IComparer genericComparer15 = LanguagePrimitives.GenericComparer;
                                                    ActualStartImproperlyChangedEvent item29 = actualStartImproperlyChanged.item;
                                                    ActualStartImproperlyChangedEvent item30 = actualStartImproperlyChanged2.item;
                                                    return item29.CompareTo(item30, genericComparer15);
                                                }
                                            }
                                            else
                                            {
                                                ConstraintChanged constraintChanged = (ConstraintChanged)thisVal;
                                                ConstraintChanged constraintChanged2 = (ConstraintChanged)syntheticEvent;
                                                IComparer genericComparer16 = LanguagePrimitives.GenericComparer;
                                                ConstraintChangedEvent item31 = constraintChanged.item;
                                                ConstraintChangedEvent item32 = constraintChanged2.item;
                                                return item31.CompareTo(item32, genericComparer16);
                                            }
                                        }
                                        else
                                        {
                                            ActivityTypeChanged activityTypeChanged = (ActivityTypeChanged)thisVal;
                                            ActivityTypeChanged activityTypeChanged2 = (ActivityTypeChanged)syntheticEvent;
                                            IComparer genericComparer17 = LanguagePrimitives.GenericComparer;
                                            ActivityTypeChangedEvent item33 = activityTypeChanged.item;
                                            ActivityTypeChangedEvent item34 = activityTypeChanged2.item;
                                            return item33.CompareTo(item34, genericComparer17);
                                        }
                                    }
                                    else
                                    {
                                        CalendarReassigned calendarReassigned = (CalendarReassigned)thisVal;
                                        CalendarReassigned calendarReassigned2 = (CalendarReassigned)syntheticEvent;
                                        IComparer genericComparer18 = LanguagePrimitives.GenericComparer;
                                        ActivityCalendarReassignedEvent item35 = calendarReassigned.item;
                                        ActivityCalendarReassignedEvent item36 = calendarReassigned2.item;
                                        return item35.CompareTo(item36, genericComparer18);
                                    }
                                }
                                else
                                {
                                    CalendarEdited calendarEdited = (CalendarEdited)thisVal;
                                    CalendarEdited calendarEdited2 = (CalendarEdited)syntheticEvent;
                                    IComparer genericComparer19 = LanguagePrimitives.GenericComparer;
                                    CalendarEditedEvent item37 = calendarEdited.item;
                                    CalendarEditedEvent item38 = calendarEdited2.item;
                                    return item37.CompareTo(item38, genericComparer19);
                                }
                            }
                            else
                            {
                                StructureInverted structureInverted = (StructureInverted)thisVal;
                                StructureInverted structureInverted2 = (StructureInverted)syntheticEvent;
                                IComparer genericComparer20 = LanguagePrimitives.GenericComparer;
                                StructureInvertedEvent item39 = structureInverted.item;
                                StructureInvertedEvent item40 = structureInverted2.item;
                                return item39.CompareTo(item40, genericComparer20);
                            }
                        }
                        else
                        {
                            // Tag 0: StructureChanged payloads compared with GenericComparer,
                            // mirroring the outermost branch of the typed overload.
                            StructureChanged structureChanged3 = (StructureChanged)thisVal;
                            StructureChanged structureChanged4 = (StructureChanged)syntheticEvent;
                            IComparer genericComparer21 = LanguagePrimitives.GenericComparer;
                            StructureChangedEvent item41 = structureChanged3.item;
                            StructureChangedEvent item42 = structureChanged4.item;
                            return item41.CompareTo(item42, genericComparer21);
                        }
                    }
                    else
                    {
                        // Differing tags return the raw difference again; for example, tag 19
                        // against tag 0 gives 19.
                        return num - num2;
                    }
                }
                else
                {
                    // A null argument is less than any event, so a non-null receiver returns 1.
                    return 1;
                }
            }
            else if ((SyntheticEvent)otherVal != null)
            {
                // Null receiver against a non-null argument: -1.
                return -1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// IStructuralComparable entry. Same null and tag rules as the other two overloads, but the
        /// caller's comparer, not GenericComparer, is passed into each payload's CompareTo. A
        /// custom IComparer can therefore change how events of one case order among themselves,
        /// while different cases still order by tag. The argument is cast directly, so an object of
        /// another type throws InvalidCastException.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            // A null obj passes the cast and is handled by the null branches below; comp is never
            // consulted in that path.
            SyntheticEvent syntheticEvent = (SyntheticEvent)obj;
            object thisVal = this;
            object otherVal = syntheticEvent;
            if ((SyntheticEvent)thisVal != null)
            {
                if ((SyntheticEvent)otherVal != null)
                {
                    int num = this._tag;
                    int num2 = syntheticEvent._tag;
                    if (num == num2)
                    {
                        // Same ladder as in the other overloads; only the comparer handed to the
                        // payloads differs.
                        int tag = Tag;
                        if (tag != 0)
                        {
                            if (tag != 1)
                            {
                                if (tag != 2)
                                {
                                    if (tag != 3)
                                    {
                                        if (tag != 4)
                                        {
                                            if (tag != 5)
                                            {
                                                if (tag != 6)
                                                {
                                                    if (tag != 7)
                                                    {
                                                        if (tag != 8)
                                                        {
                                                            if (tag != 9)
                                                            {
                                                                if (tag != 10)
                                                                {
                                                                    if (tag != 11)
                                                                    {
                                                                        if (tag != 12)
                                                                        {
                                                                            if (tag != 13)
                                                                            {
                                                                                if (tag != 14)
                                                                                {
                                                                                    if (tag != 15)
                                                                                    {
                                                                                        if (tag != 16)
                                                                                        {
                                                                                            if (tag != 17)
                                                                                            {
                                                                                                if (tag != 18)
                                                                                                {
                                                                                                    if (tag != 19)
                                                                                                    {
                                                                                                        StructureChanged structureChanged = (StructureChanged)thisVal;
                                                                                                        StructureChanged structureChanged2 = (StructureChanged)syntheticEvent;
                                                                                                        StructureChangedEvent item = structureChanged.item;
                                                                                                        StructureChangedEvent item2 = structureChanged2.item;
                                                                                                        return item.CompareTo(item2, comp);
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        // Tag 19: comp goes through to the payload
                                                                                                        // unchanged; only
                                                                                                        // ProgressedSchedulingModeChangedEvent decides the
                                                                                                        // order within this case.
                                                                                                        ProgressedSchedulingModeChanged progressedSchedulingModeChanged = (ProgressedSchedulingModeChanged)thisVal;
                                                                                                        ProgressedSchedulingModeChanged progressedSchedulingModeChanged2 = (ProgressedSchedulingModeChanged)syntheticEvent;
                                                                                                        ProgressedSchedulingModeChangedEvent item3 = progressedSchedulingModeChanged.item;
                                                                                                        ProgressedSchedulingModeChangedEvent item4 = progressedSchedulingModeChanged2.item;
                                                                                                        return item3.CompareTo(item4, comp);
                                                                                                    }
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    AreExternalRelationshipsActiveChanged areExternalRelationshipsActiveChanged = (AreExternalRelationshipsActiveChanged)thisVal;
                                                                                                    AreExternalRelationshipsActiveChanged areExternalRelationshipsActiveChanged2 = (AreExternalRelationshipsActiveChanged)syntheticEvent;
                                                                                                    AreExternalRelationshipsActiveChangedEvent item5 = areExternalRelationshipsActiveChanged.item;
                                                                                                    AreExternalRelationshipsActiveChangedEvent item6 = areExternalRelationshipsActiveChanged2.item;
                                                                                                    return item5.CompareTo(item6, comp);
                                                                                                }
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                StartToStartLagModeChanged startToStartLagModeChanged = (StartToStartLagModeChanged)thisVal;
                                                                                                StartToStartLagModeChanged startToStartLagModeChanged2 = (StartToStartLagModeChanged)syntheticEvent;
                                                                                                StartToStartLagModeChangedEvent item7 = startToStartLagModeChanged.item;
                                                                                                StartToStartLagModeChangedEvent item8 = startToStartLagModeChanged2.item;
                                                                                                return item7.CompareTo(item8, comp);
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            WbsNodeNameChanged wbsNodeNameChanged = (WbsNodeNameChanged)thisVal;
                                                                                            WbsNodeNameChanged wbsNodeNameChanged2 = (WbsNodeNameChanged)syntheticEvent;
                                                                                            WbsNodeNameChangedEvent item9 = wbsNodeNameChanged.item;
                                                                                            WbsNodeNameChangedEvent item10 = wbsNodeNameChanged2.item;
                                                                                            return item9.CompareTo(item10, comp);
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        WbsNodeAddedOrRemoved wbsNodeAddedOrRemoved = (WbsNodeAddedOrRemoved)thisVal;
                                                                                        WbsNodeAddedOrRemoved wbsNodeAddedOrRemoved2 = (WbsNodeAddedOrRemoved)syntheticEvent;
                                                                                        WbsNodeAddedOrRemovedEvent item11 = wbsNodeAddedOrRemoved.item;
                                                                                        WbsNodeAddedOrRemovedEvent item12 = wbsNodeAddedOrRemoved2.item;
                                                                                        return item11.CompareTo(item12, comp);
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    LagChanged lagChanged = (LagChanged)thisVal;
                                                                                    LagChanged lagChanged2 = (LagChanged)syntheticEvent;
                                                                                    LagChangedEvent item13 = lagChanged.item;
                                                                                    LagChangedEvent item14 = lagChanged2.item;
                                                                                    // Tag 14: two LagChanged payloads compared under the
                                                                                    // caller's comparer.
                                                                                    return item13.CompareTo(item14, comp);
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                ActivityExternalPredecessorModified activityExternalPredecessorModified = (ActivityExternalPredecessorModified)thisVal;
                                                                                ActivityExternalPredecessorModified activityExternalPredecessorModified2 = (ActivityExternalPredecessorModified)syntheticEvent;
                                                                                ActivityExternalPredecessorModifiedEvent item15 = activityExternalPredecessorModified.item;
                                                                                ActivityExternalPredecessorModifiedEvent item16 = activityExternalPredecessorModified2.item;
                                                                                return item15.CompareTo(item16, comp);
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            ActivityExternalEarlyStartChanged activityExternalEarlyStartChanged = (ActivityExternalEarlyStartChanged)thisVal;
                                                                            ActivityExternalEarlyStartChanged activityExternalEarlyStartChanged2 = (ActivityExternalEarlyStartChanged)syntheticEvent;
                                                                            ActivityExternalEarlyStartChangedEvent item17 = activityExternalEarlyStartChanged.item;
                                                                            ActivityExternalEarlyStartChangedEvent item18 = activityExternalEarlyStartChanged2.item;
                                                                            return item17.CompareTo(item18, comp);
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        ActivityNameChanged activityNameChanged = (ActivityNameChanged)thisVal;
                                                                        ActivityNameChanged activityNameChanged2 = (ActivityNameChanged)syntheticEvent;
                                                                        ActivityNameChangedEvent item19 = activityNameChanged.item;
                                                                        ActivityNameChangedEvent item20 = activityNameChanged2.item;
                                                                        return item19.CompareTo(item20, comp);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    ActivityWbsNodeChanged activityWbsNodeChanged = (ActivityWbsNodeChanged)thisVal;
                                                                    ActivityWbsNodeChanged activityWbsNodeChanged2 = (ActivityWbsNodeChanged)syntheticEvent;
                                                                    ActivityWbsNodeChangedEvent item21 = activityWbsNodeChanged.item;
                                                                    ActivityWbsNodeChangedEvent item22 = activityWbsNodeChanged2.item;
                                                                    return item21.CompareTo(item22, comp);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                SuspendResumeChanged suspendResumeChanged = (SuspendResumeChanged)thisVal;
                                                                SuspendResumeChanged suspendResumeChanged2 = (SuspendResumeChanged)syntheticEvent;
                                                                SuspendResumeChangedEvent item23 = suspendResumeChanged.item;
                                                                SuspendResumeChangedEvent item24 = suspendResumeChanged2.item;
                                                                return item23.CompareTo(item24, comp);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            ForecastDurationChanged forecastDurationChanged = (ForecastDurationChanged)thisVal;
                                                            ForecastDurationChanged forecastDurationChanged2 = (ForecastDurationChanged)syntheticEvent;
                                                            ForecastDurationChangedEvent item25 = forecastDurationChanged.item;
                                                            ForecastDurationChangedEvent item26 = forecastDurationChanged2.item;
                                                            return item25.CompareTo(item26, comp);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        ActualFinishImproperlyChanged actualFinishImproperlyChanged = (ActualFinishImproperlyChanged)thisVal;
                                                        ActualFinishImproperlyChanged actualFinishImproperlyChanged2 = (ActualFinishImproperlyChanged)syntheticEvent;
                                                        ActualFinishImproperlyChangedEvent item27 = actualFinishImproperlyChanged.item;
                                                        ActualFinishImproperlyChangedEvent item28 = actualFinishImproperlyChanged2.item;
                                                        return item27.CompareTo(item28, comp);
                                                    }
                                                }
                                                else
                                                {
                                                    ActualStartImproperlyChanged actualStartImproperlyChanged = (ActualStartImproperlyChanged)thisVal;
                                                    ActualStartImproperlyChanged actualStartImproperlyChanged2 = (ActualStartImproperlyChanged)syntheticEvent;
                                                    ActualStartImproperlyChangedEvent item29 = actualStartImproperlyChanged.item;
                                                    ActualStartImproperlyChangedEvent item30 = actualStartImproperlyChanged2.item;
                                                    return item29.CompareTo(item30, comp);
                                                }
                                            }
                                            else
                                            {
                                                ConstraintChanged constraintChanged = (ConstraintChanged)thisVal;
                                                ConstraintChanged constraintChanged2 = (ConstraintChanged)syntheticEvent;
                                                ConstraintChangedEvent item31 = constraintChanged.item;
                                                ConstraintChangedEvent item32 = constraintChanged2.item;
                                                return item31.CompareTo(item32, comp);
                                            }
                                        }
                                        else
                                        {
                                            ActivityTypeChanged activityTypeChanged = (ActivityTypeChanged)thisVal;
                                            ActivityTypeChanged activityTypeChanged2 = (ActivityTypeChanged)syntheticEvent;
                                            ActivityTypeChangedEvent item33 = activityTypeChanged.item;
                                            ActivityTypeChangedEvent item34 = activityTypeChanged2.item;
                                            return item33.CompareTo(item34, comp);
                                        }
                                    }
                                    else
                                    {
                                        CalendarReassigned calendarReassigned = (CalendarReassigned)thisVal;
                                        CalendarReassigned calendarReassigned2 = (CalendarReassigned)syntheticEvent;
                                        ActivityCalendarReassignedEvent item35 = calendarReassigned.item;
                                        ActivityCalendarReassignedEvent item36 = calendarReassigned2.item;
                                        // Tag 3: the ActivityCalendarReassignedEvent payloads
                                        // receive comp.
                                        return item35.CompareTo(item36, comp);
                                    }
                                }
                                else
                                {
                                    CalendarEdited calendarEdited = (CalendarEdited)thisVal;
                                    CalendarEdited calendarEdited2 = (CalendarEdited)syntheticEvent;
                                    CalendarEditedEvent item37 = calendarEdited.item;
                                    CalendarEditedEvent item38 = calendarEdited2.item;
                                    return item37.CompareTo(item38, comp);
                                }
                            }
                            else
                            {
                                StructureInverted structureInverted = (StructureInverted)thisVal;
                                StructureInverted structureInverted2 = (StructureInverted)syntheticEvent;
                                StructureInvertedEvent item39 = structureInverted.item;
                                StructureInvertedEvent item40 = structureInverted2.item;
                                return item39.CompareTo(item40, comp);
                            }
                        }
                        else
                        {
                            // Tag 0: StructureChanged payloads compared under the caller's
                            // comparer.
                            StructureChanged structureChanged3 = (StructureChanged)thisVal;
                            StructureChanged structureChanged4 = (StructureChanged)syntheticEvent;
                            StructureChangedEvent item41 = structureChanged3.item;
                            StructureChangedEvent item42 = structureChanged4.item;
                            return item41.CompareTo(item42, comp);
                        }
                    }
                    else
                    {
                        // The order between cases is fixed by the tags whatever comp is: comp is
                        // consulted only inside payloads of the same case.
                        return num - num2;
                    }
                }
                else
                {
                    // A null argument is less than any event, independent of comp.
                    return 1;
                }
            }
            else if ((SyntheticEvent)otherVal != null)
            {
                // Null receiver, non-null argument: -1.
                return -1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// IStructuralEquatable hash. For tag n it adds the payload's hash under comp to an offset
        /// (n &lt;&lt; 6) + (n &gt;&gt; 2), then adds the constant -1640531527; for tag 9 the
        /// offset is 576 + 2 = 578. The offsets are distinct for the twenty tags. In C#'s default
        /// unchecked context, overflow in these int additions wraps instead of throwing. A null
        /// receiver hashes to 0.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            object thisVal = this;
            if ((SyntheticEvent)thisVal != null)
            {
                // Starts at 0; each case overwrites it with its own tag, so it serves only as the
                // input to the shift mix.
                int num = 0;
                // One case per tag; unlike the comparison methods this is a flat switch, so the
                // cases appear in ascending tag order.
                switch (Tag)
                {
                    case 0:
                        {
                            StructureChanged obj = (StructureChanged)thisVal;
                            num = 0;
                            // Tag 0: the offset is (0 << 6) + (0 >> 2) = 0, so the result is
                            // -1640531527 plus the StructureChangedEvent hash.
                            return -1640531527 + (obj.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        }
                    case 1:
                        {
                            StructureInverted obj = (StructureInverted)thisVal;
                            num = 1;
                            // Tag 1: offset (1 << 6) + (1 >> 2) = 64 + 0 = 64; a payload hash of
                            // 100 would give -1640531527 + 164 = -1640531363.
                            return -1640531527 + (obj.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        }
                    case 2:
                        {
                            CalendarEdited obj = (CalendarEdited)thisVal;
                            num = 2;
                            // Tag 2: offset 128 + 0 = 128.
                            return -1640531527 + (obj.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        }
                    case 3:
                        {
                            CalendarReassigned obj = (CalendarReassigned)thisVal;
                            num = 3;
                            // Tag 3: offset 192 + 0 = 192, applied to the
                            // ActivityCalendarReassignedEvent hash.
                            return -1640531527 + (obj.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        }
                    case 4:
                        {
                            ActivityTypeChanged obj = (ActivityTypeChanged)thisVal;
                            num = 4;
                            // Tag 4: offset 256 + 1 = 257; from here on the n >> 2 term
                            // contributes.
                            return -1640531527 + (obj.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        }
                    case 5:
                        {
                            ConstraintChanged obj = (ConstraintChanged)thisVal;
                            num = 5;
                            // Tag 5: offset 320 + 1 = 321.
                            return -1640531527 + (obj.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        }
                    case 6:
                        {
                            ActualStartImproperlyChanged obj = (ActualStartImproperlyChanged)thisVal;
                            num = 6;
                            // Tag 6: offset 384 + 1 = 385.
                            return -1640531527 + (obj.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        }
                    case 7:
                        {
                            ActualFinishImproperlyChanged obj = (ActualFinishImproperlyChanged)thisVal;
                            num = 7;
                            // Tag 7: offset 448 + 1 = 449.
                            return -1640531527 + (obj.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        }
                    case 8:
                        {
                            ForecastDurationChanged obj = (ForecastDurationChanged)thisVal;
                            num = 8;
                            // Tag 8: offset 512 + 2 = 514.
                            return -1640531527 + (obj.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        }
                    case 9:
                        {
                            SuspendResumeChanged obj = (SuspendResumeChanged)thisVal;
                            num = 9;
                            // Tag 9: offset 576 + 2 = 578; a payload hash of 0 gives -1640531527 +
                            // 578 = -1640530949.
                            return -1640531527 + (obj.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        }
                    case 10:
                        {
                            ActivityWbsNodeChanged obj = (ActivityWbsNodeChanged)thisVal;
                            num = 10;
                            // Tag 10: offset 640 + 2 = 642.
                            return -1640531527 + (obj.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        }
                    case 11:
                        {
                            ActivityNameChanged obj = (ActivityNameChanged)thisVal;
                            num = 11;
                            // Tag 11: offset 704 + 2 = 706.
                            return -1640531527 + (obj.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        }
                    case 12:
                        {
                            ActivityExternalEarlyStartChanged obj = (ActivityExternalEarlyStartChanged)thisVal;
                            num = 12;
                            // Tag 12: offset 768 + 3 = 771.
                            return -1640531527 + (obj.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        }
                    case 13:
                        {
                            ActivityExternalPredecessorModified obj = (ActivityExternalPredecessorModified)thisVal;
                            num = 13;
                            // Tag 13: offset 832 + 3 = 835.
                            return -1640531527 + (obj.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        }
                    case 14:
                        {
                            LagChanged obj = (LagChanged)thisVal;
                            num = 14;
                            // Tag 14: offset 896 + 3 = 899.
                            return -1640531527 + (obj.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        }
                    case 15:
                        {
                            WbsNodeAddedOrRemoved obj = (WbsNodeAddedOrRemoved)thisVal;
                            num = 15;
                            // Tag 15: offset 960 + 3 = 963.
                            return -1640531527 + (obj.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        }
                    case 16:
                        {
                            WbsNodeNameChanged obj = (WbsNodeNameChanged)thisVal;
                            num = 16;
                            // Tag 16: offset 1024 + 4 = 1028.
                            return -1640531527 + (obj.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        }
                    case 17:
                        {
                            StartToStartLagModeChanged obj = (StartToStartLagModeChanged)thisVal;
                            num = 17;
                            // Tag 17: offset 1088 + 4 = 1092.
                            return -1640531527 + (obj.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        }
                    case 18:
                        {
                            AreExternalRelationshipsActiveChanged obj = (AreExternalRelationshipsActiveChanged)thisVal;
                            num = 18;
                            // Tag 18: offset 1152 + 4 = 1156.
                            return -1640531527 + (obj.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        }
                    case 19:
                        {
                            ProgressedSchedulingModeChanged obj = (ProgressedSchedulingModeChanged)thisVal;
                            num = 19;
                            // Tag 19: offset 1216 + 4 = 1220, the largest of the twenty.
                            return -1640531527 + (obj.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        }
                    default:
                        {
                            return 0;
                        }
                }
            }
            else
            {
                // A null receiver hashes to 0.
                return 0;
            }
        }

        /// <summary>
        /// Default hash, delegating to the structural version with
        /// LanguagePrimitives.GenericEqualityComparer, so payload hashes are taken under that
        /// comparer. Sealed, so the case subclasses cannot override it.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Structural equality with a caller comparer. It is true only when both sides are
        /// non-null, share a tag and the payload's Equals(other, comp) agrees; different tags
        /// return false without touching the payloads. With a null receiver it is true only for a
        /// null argument. Unlike the CompareTo overloads, a null argument yields false rather than
        /// an ordering value.
        /// </summary>
        public bool Equals(SyntheticEvent obj, IEqualityComparer comp)
        {
            object thisVal = this;
            object otherVal = obj;
            if ((SyntheticEvent)thisVal != null)
            {
                if ((SyntheticEvent)otherVal != null)
                {
                    int num = this._tag;
                    int num2 = obj._tag;
                    // The tag check comes first, which is what makes the casts in every branch
                    // below safe.
                    if (num == num2)
                    {
                        // Same reverse-ordered ladder as in CompareTo: the innermost else is tag
                        // 19, the outermost else is tag 0.
                        int tag = Tag;
                        if (tag != 0)
                        {
                            if (tag != 1)
                            {
                                if (tag != 2)
                                {
                                    if (tag != 3)
                                    {
                                        if (tag != 4)
                                        {
                                            if (tag != 5)
                                            {
                                                if (tag != 6)
                                                {
                                                    if (tag != 7)
                                                    {
                                                        if (tag != 8)
                                                        {
                                                            if (tag != 9)
                                                            {
                                                                if (tag != 10)
                                                                {
                                                                    if (tag != 11)
                                                                    {
                                                                        if (tag != 12)
                                                                        {
                                                                            if (tag != 13)
                                                                            {
                                                                                if (tag != 14)
                                                                                {
                                                                                    if (tag != 15)
                                                                                    {
                                                                                        if (tag != 16)
                                                                                        {
                                                                                            if (tag != 17)
                                                                                            {
                                                                                                if (tag != 18)
                                                                                                {
                                                                                                    if (tag != 19)
                                                                                                    {
                                                                                                        StructureChanged structureChanged = (StructureChanged)thisVal;
                                                                                                        StructureChanged structureChanged2 = (StructureChanged)obj;
                                                                                                        StructureChangedEvent item = structureChanged.item;
                                                                                                        StructureChangedEvent item2 = structureChanged2.item;
                                                                                                        return item.Equals(item2, comp);
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        // Tag 19: equality of two
                                                                                                        // ProgressedSchedulingModeChanged events is the
                                                                                                        // payload's Equals under comp.
                                                                                                        ProgressedSchedulingModeChanged progressedSchedulingModeChanged = (ProgressedSchedulingModeChanged)thisVal;
                                                                                                        ProgressedSchedulingModeChanged progressedSchedulingModeChanged2 = (ProgressedSchedulingModeChanged)obj;
                                                                                                        ProgressedSchedulingModeChangedEvent item3 = progressedSchedulingModeChanged.item;
                                                                                                        ProgressedSchedulingModeChangedEvent item4 = progressedSchedulingModeChanged2.item;
                                                                                                        return item3.Equals(item4, comp);
                                                                                                    }
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    AreExternalRelationshipsActiveChanged areExternalRelationshipsActiveChanged = (AreExternalRelationshipsActiveChanged)thisVal;
                                                                                                    AreExternalRelationshipsActiveChanged areExternalRelationshipsActiveChanged2 = (AreExternalRelationshipsActiveChanged)obj;
                                                                                                    AreExternalRelationshipsActiveChangedEvent item5 = areExternalRelationshipsActiveChanged.item;
                                                                                                    AreExternalRelationshipsActiveChangedEvent item6 = areExternalRelationshipsActiveChanged2.item;
                                                                                                    return item5.Equals(item6, comp);
                                                                                                }
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                StartToStartLagModeChanged startToStartLagModeChanged = (StartToStartLagModeChanged)thisVal;
                                                                                                StartToStartLagModeChanged startToStartLagModeChanged2 = (StartToStartLagModeChanged)obj;
                                                                                                StartToStartLagModeChangedEvent item7 = startToStartLagModeChanged.item;
                                                                                                StartToStartLagModeChangedEvent item8 = startToStartLagModeChanged2.item;
                                                                                                return item7.Equals(item8, comp);
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            WbsNodeNameChanged wbsNodeNameChanged = (WbsNodeNameChanged)thisVal;
                                                                                            WbsNodeNameChanged wbsNodeNameChanged2 = (WbsNodeNameChanged)obj;
                                                                                            WbsNodeNameChangedEvent item9 = wbsNodeNameChanged.item;
                                                                                            WbsNodeNameChangedEvent item10 = wbsNodeNameChanged2.item;
                                                                                            return item9.Equals(item10, comp);
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        WbsNodeAddedOrRemoved wbsNodeAddedOrRemoved = (WbsNodeAddedOrRemoved)thisVal;
                                                                                        WbsNodeAddedOrRemoved wbsNodeAddedOrRemoved2 = (WbsNodeAddedOrRemoved)obj;
                                                                                        WbsNodeAddedOrRemovedEvent item11 = wbsNodeAddedOrRemoved.item;
                                                                                        WbsNodeAddedOrRemovedEvent item12 = wbsNodeAddedOrRemoved2.item;
                                                                                        return item11.Equals(item12, comp);
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    LagChanged lagChanged = (LagChanged)thisVal;
                                                                                    LagChanged lagChanged2 = (LagChanged)obj;
                                                                                    LagChangedEvent item13 = lagChanged.item;
                                                                                    LagChangedEvent item14 = lagChanged2.item;
                                                                                    return item13.Equals(item14, comp);
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                ActivityExternalPredecessorModified activityExternalPredecessorModified = (ActivityExternalPredecessorModified)thisVal;
                                                                                ActivityExternalPredecessorModified activityExternalPredecessorModified2 = (ActivityExternalPredecessorModified)obj;
                                                                                ActivityExternalPredecessorModifiedEvent item15 = activityExternalPredecessorModified.item;
                                                                                ActivityExternalPredecessorModifiedEvent item16 = activityExternalPredecessorModified2.item;
                                                                                return item15.Equals(item16, comp);
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            ActivityExternalEarlyStartChanged activityExternalEarlyStartChanged = (ActivityExternalEarlyStartChanged)thisVal;
                                                                            ActivityExternalEarlyStartChanged activityExternalEarlyStartChanged2 = (ActivityExternalEarlyStartChanged)obj;
                                                                            ActivityExternalEarlyStartChangedEvent item17 = activityExternalEarlyStartChanged.item;
                                                                            ActivityExternalEarlyStartChangedEvent item18 = activityExternalEarlyStartChanged2.item;
                                                                            return item17.Equals(item18, comp);
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        ActivityNameChanged activityNameChanged = (ActivityNameChanged)thisVal;
                                                                        ActivityNameChanged activityNameChanged2 = (ActivityNameChanged)obj;
                                                                        ActivityNameChangedEvent item19 = activityNameChanged.item;
                                                                        ActivityNameChangedEvent item20 = activityNameChanged2.item;
                                                                        return item19.Equals(item20, comp);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    ActivityWbsNodeChanged activityWbsNodeChanged = (ActivityWbsNodeChanged)thisVal;
                                                                    ActivityWbsNodeChanged activityWbsNodeChanged2 = (ActivityWbsNodeChanged)obj;
                                                                    ActivityWbsNodeChangedEvent item21 = activityWbsNodeChanged.item;
                                                                    ActivityWbsNodeChangedEvent item22 = activityWbsNodeChanged2.item;
                                                                    return item21.Equals(item22, comp);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                SuspendResumeChanged suspendResumeChanged = (SuspendResumeChanged)thisVal;
                                                                SuspendResumeChanged suspendResumeChanged2 = (SuspendResumeChanged)obj;
                                                                SuspendResumeChangedEvent item23 = suspendResumeChanged.item;
                                                                SuspendResumeChangedEvent item24 = suspendResumeChanged2.item;
                                                                return item23.Equals(item24, comp);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            ForecastDurationChanged forecastDurationChanged = (ForecastDurationChanged)thisVal;
                                                            ForecastDurationChanged forecastDurationChanged2 = (ForecastDurationChanged)obj;
                                                            ForecastDurationChangedEvent item25 = forecastDurationChanged.item;
                                                            ForecastDurationChangedEvent item26 = forecastDurationChanged2.item;
                                                            return item25.Equals(item26, comp);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        ActualFinishImproperlyChanged actualFinishImproperlyChanged = (ActualFinishImproperlyChanged)thisVal;
                                                        ActualFinishImproperlyChanged actualFinishImproperlyChanged2 = (ActualFinishImproperlyChanged)obj;
                                                        ActualFinishImproperlyChangedEvent item27 = actualFinishImproperlyChanged.item;
                                                        ActualFinishImproperlyChangedEvent item28 = actualFinishImproperlyChanged2.item;
                                                        return item27.Equals(item28, comp);
                                                    }
                                                }
                                                else
                                                {
                                                    ActualStartImproperlyChanged actualStartImproperlyChanged = (ActualStartImproperlyChanged)thisVal;
                                                    ActualStartImproperlyChanged actualStartImproperlyChanged2 = (ActualStartImproperlyChanged)obj;
                                                    ActualStartImproperlyChangedEvent item29 = actualStartImproperlyChanged.item;
                                                    ActualStartImproperlyChangedEvent item30 = actualStartImproperlyChanged2.item;
                                                    return item29.Equals(item30, comp);
                                                }
                                            }
                                            else
                                            {
                                                ConstraintChanged constraintChanged = (ConstraintChanged)thisVal;
                                                ConstraintChanged constraintChanged2 = (ConstraintChanged)obj;
                                                ConstraintChangedEvent item31 = constraintChanged.item;
                                                ConstraintChangedEvent item32 = constraintChanged2.item;
                                                return item31.Equals(item32, comp);
                                            }
                                        }
                                        else
                                        {
                                            ActivityTypeChanged activityTypeChanged = (ActivityTypeChanged)thisVal;
                                            ActivityTypeChanged activityTypeChanged2 = (ActivityTypeChanged)obj;
                                            ActivityTypeChangedEvent item33 = activityTypeChanged.item;
                                            ActivityTypeChangedEvent item34 = activityTypeChanged2.item;
                                            return item33.Equals(item34, comp);
                                        }
                                    }
                                    else
                                    {
                                        CalendarReassigned calendarReassigned = (CalendarReassigned)thisVal;
                                        CalendarReassigned calendarReassigned2 = (CalendarReassigned)obj;
                                        ActivityCalendarReassignedEvent item35 = calendarReassigned.item;
                                        ActivityCalendarReassignedEvent item36 = calendarReassigned2.item;
                                        return item35.Equals(item36, comp);
                                    }
                                }
                                else
                                {
                                    CalendarEdited calendarEdited = (CalendarEdited)thisVal;
                                    CalendarEdited calendarEdited2 = (CalendarEdited)obj;
                                    CalendarEditedEvent item37 = calendarEdited.item;
                                    CalendarEditedEvent item38 = calendarEdited2.item;
                                    return item37.Equals(item38, comp);
                                }
                            }
                            else
                            {
                                StructureInverted structureInverted = (StructureInverted)thisVal;
                                StructureInverted structureInverted2 = (StructureInverted)obj;
                                StructureInvertedEvent item39 = structureInverted.item;
                                StructureInvertedEvent item40 = structureInverted2.item;
                                return item39.Equals(item40, comp);
                            }
                        }
                        else
                        {
                            // Tag 0: StructureChanged payloads compared with the caller's
                            // comparer.
                            StructureChanged structureChanged3 = (StructureChanged)thisVal;
                            StructureChanged structureChanged4 = (StructureChanged)obj;
                            StructureChangedEvent item41 = structureChanged3.item;
                            StructureChangedEvent item42 = structureChanged4.item;
                            return item41.Equals(item42, comp);
                        }
                    }
                    else
                    {
                        // Different cases are never equal, however their payloads would compare.
                        return false;
                    }
                }
                else
                {
                    // A non-null event never equals null.
                    return false;
                }
            }
            else
            {
                // Reached only with a null receiver: equal exactly when obj is null as well.
                return !((SyntheticEvent)otherVal != null);
            }
        }

        /// <summary>
        /// IStructuralEquatable entry. It uses "as", so null or any object that is not a
        /// SyntheticEvent returns false instead of throwing, unlike CompareTo(object), which casts
        /// directly.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            SyntheticEvent syntheticEvent = obj as SyntheticEvent;
            if (syntheticEvent != null)
            {
                // Forwards with the same comparer, so tag and payload rules are those of
                // Equals(SyntheticEvent, IEqualityComparer).
                return this.Equals(syntheticEvent, comp);
            }
            else
            {
                // Covers both null and objects of unrelated types.
                return false;
            }
        }

        /// <summary>
        /// IEquatable&lt;SyntheticEvent&gt;. Same null and tag logic as Equals(SyntheticEvent,
        /// IEqualityComparer), but payloads are compared with their one-argument Equals rather than
        /// a comparer-taking overload, so each payload type decides which notion of equality
        /// applies here.
        /// </summary>
        public bool Equals(SyntheticEvent obj)
        {
            object thisVal = this;
            object otherVal = obj;
            if ((SyntheticEvent)thisVal != null)
            {
                if ((SyntheticEvent)otherVal != null)
                {
                    int num = this._tag;
                    int num2 = obj._tag;
                    // As in the structural overload, differing tags short-circuit to false before
                    // any cast.
                    if (num == num2)
                    {
                        // The ladder again runs from 0 up to 19, with branches in reverse order.
                        int tag = Tag;
                        if (tag != 0)
                        {
                            if (tag != 1)
                            {
                                if (tag != 2)
                                {
                                    if (tag != 3)
                                    {
                                        if (tag != 4)
                                        {
                                            if (tag != 5)
                                            {
                                                if (tag != 6)
                                                {
                                                    if (tag != 7)
                                                    {
                                                        if (tag != 8)
                                                        {
                                                            if (tag != 9)
                                                            {
                                                                if (tag != 10)
                                                                {
                                                                    if (tag != 11)
                                                                    {
                                                                        if (tag != 12)
                                                                        {
                                                                            if (tag != 13)
                                                                            {
                                                                                if (tag != 14)
                                                                                {
                                                                                    if (tag != 15)
                                                                                    {
                                                                                        if (tag != 16)
                                                                                        {
                                                                                            if (tag != 17)
                                                                                            {
                                                                                                if (tag != 18)
                                                                                                {
                                                                                                    if (tag != 19)
                                                                                                    {
                                                                                                        StructureChanged structureChanged = (StructureChanged)thisVal;
                                                                                                        StructureChanged structureChanged2 = (StructureChanged)obj;
                                                                                                        // Tag 19: the payload's one-argument Equals decides,
                                                                                                        // with no comparer involved.
                                                                                                        return structureChanged.item.Equals(structureChanged2.item);
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        ProgressedSchedulingModeChanged progressedSchedulingModeChanged = (ProgressedSchedulingModeChanged)thisVal;
                                                                                                        ProgressedSchedulingModeChanged progressedSchedulingModeChanged2 = (ProgressedSchedulingModeChanged)obj;
                                                                                                        return progressedSchedulingModeChanged.item.Equals(progressedSchedulingModeChanged2.item);
                                                                                                    }
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    AreExternalRelationshipsActiveChanged areExternalRelationshipsActiveChanged = (AreExternalRelationshipsActiveChanged)thisVal;
                                                                                                    AreExternalRelationshipsActiveChanged areExternalRelationshipsActiveChanged2 = (AreExternalRelationshipsActiveChanged)obj;
                                                                                                    return areExternalRelationshipsActiveChanged.item.Equals(areExternalRelationshipsActiveChanged2.item);
                                                                                                }
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                StartToStartLagModeChanged startToStartLagModeChanged = (StartToStartLagModeChanged)thisVal;
                                                                                                StartToStartLagModeChanged startToStartLagModeChanged2 = (StartToStartLagModeChanged)obj;
                                                                                                return startToStartLagModeChanged.item.Equals(startToStartLagModeChanged2.item);
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            WbsNodeNameChanged wbsNodeNameChanged = (WbsNodeNameChanged)thisVal;
                                                                                            WbsNodeNameChanged wbsNodeNameChanged2 = (WbsNodeNameChanged)obj;
                                                                                            return wbsNodeNameChanged.item.Equals(wbsNodeNameChanged2.item);
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        WbsNodeAddedOrRemoved wbsNodeAddedOrRemoved = (WbsNodeAddedOrRemoved)thisVal;
                                                                                        WbsNodeAddedOrRemoved wbsNodeAddedOrRemoved2 = (WbsNodeAddedOrRemoved)obj;
                                                                                        return wbsNodeAddedOrRemoved.item.Equals(wbsNodeAddedOrRemoved2.item);
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    LagChanged lagChanged = (LagChanged)thisVal;
                                                                                    LagChanged lagChanged2 = (LagChanged)obj;
                                                                                    // Tag 14: two LagChanged events are equal exactly
                                                                                    // when their LagChangedEvent payloads report Equals.
                                                                                    return lagChanged.item.Equals(lagChanged2.item);
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                ActivityExternalPredecessorModified activityExternalPredecessorModified = (ActivityExternalPredecessorModified)thisVal;
                                                                                ActivityExternalPredecessorModified activityExternalPredecessorModified2 = (ActivityExternalPredecessorModified)obj;
                                                                                return activityExternalPredecessorModified.item.Equals(activityExternalPredecessorModified2.item);
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            ActivityExternalEarlyStartChanged activityExternalEarlyStartChanged = (ActivityExternalEarlyStartChanged)thisVal;
                                                                            ActivityExternalEarlyStartChanged activityExternalEarlyStartChanged2 = (ActivityExternalEarlyStartChanged)obj;
                                                                            return activityExternalEarlyStartChanged.item.Equals(activityExternalEarlyStartChanged2.item);
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        ActivityNameChanged activityNameChanged = (ActivityNameChanged)thisVal;
                                                                        ActivityNameChanged activityNameChanged2 = (ActivityNameChanged)obj;
                                                                        return activityNameChanged.item.Equals(activityNameChanged2.item);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    ActivityWbsNodeChanged activityWbsNodeChanged = (ActivityWbsNodeChanged)thisVal;
                                                                    ActivityWbsNodeChanged activityWbsNodeChanged2 = (ActivityWbsNodeChanged)obj;
                                                                    return activityWbsNodeChanged.item.Equals(activityWbsNodeChanged2.item);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                SuspendResumeChanged suspendResumeChanged = (SuspendResumeChanged)thisVal;
                                                                SuspendResumeChanged suspendResumeChanged2 = (SuspendResumeChanged)obj;
                                                                return suspendResumeChanged.item.Equals(suspendResumeChanged2.item);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            ForecastDurationChanged forecastDurationChanged = (ForecastDurationChanged)thisVal;
                                                            ForecastDurationChanged forecastDurationChanged2 = (ForecastDurationChanged)obj;
                                                            return forecastDurationChanged.item.Equals(forecastDurationChanged2.item);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        ActualFinishImproperlyChanged actualFinishImproperlyChanged = (ActualFinishImproperlyChanged)thisVal;
                                                        ActualFinishImproperlyChanged actualFinishImproperlyChanged2 = (ActualFinishImproperlyChanged)obj;
                                                        return actualFinishImproperlyChanged.item.Equals(actualFinishImproperlyChanged2.item);
                                                    }
                                                }
                                                else
                                                {
                                                    ActualStartImproperlyChanged actualStartImproperlyChanged = (ActualStartImproperlyChanged)thisVal;
                                                    ActualStartImproperlyChanged actualStartImproperlyChanged2 = (ActualStartImproperlyChanged)obj;
                                                    return actualStartImproperlyChanged.item.Equals(actualStartImproperlyChanged2.item);
                                                }
                                            }
                                            else
                                            {
                                                ConstraintChanged constraintChanged = (ConstraintChanged)thisVal;
                                                ConstraintChanged constraintChanged2 = (ConstraintChanged)obj;
                                                return constraintChanged.item.Equals(constraintChanged2.item);
                                            }
                                        }
                                        else
                                        {
                                            ActivityTypeChanged activityTypeChanged = (ActivityTypeChanged)thisVal;
                                            ActivityTypeChanged activityTypeChanged2 = (ActivityTypeChanged)obj;
                                            return activityTypeChanged.item.Equals(activityTypeChanged2.item);
                                        }
                                    }
                                    else
                                    {
                                        CalendarReassigned calendarReassigned = (CalendarReassigned)thisVal;
                                        CalendarReassigned calendarReassigned2 = (CalendarReassigned)obj;
                                        // Tag 3: compares the ActivityCalendarReassignedEvent
                                        // payloads of two CalendarReassigned events.
                                        return calendarReassigned.item.Equals(calendarReassigned2.item);
                                    }
                                }
                                else
                                {
                                    CalendarEdited calendarEdited = (CalendarEdited)thisVal;
                                    CalendarEdited calendarEdited2 = (CalendarEdited)obj;
                                    return calendarEdited.item.Equals(calendarEdited2.item);
                                }
                            }
                            else
                            {
                                StructureInverted structureInverted = (StructureInverted)thisVal;
                                StructureInverted structureInverted2 = (StructureInverted)obj;
                                return structureInverted.item.Equals(structureInverted2.item);
                            }
                        }
                        else
                        {
                            StructureChanged structureChanged3 = (StructureChanged)thisVal;
                            StructureChanged structureChanged4 = (StructureChanged)obj;
                            // Tag 0: StructureChanged payloads compared with their one-argument
                            // Equals.
                            return structureChanged3.item.Equals(structureChanged4.item);
                        }
                    }
                    else
                    {
                        // Different tags: not equal.
                        return false;
                    }
                }
                else
                {
                    // A non-null event is never equal to null.
                    return false;
                }
            }
            else
            {
                // Null receiver: equal only to null.
                return !((SyntheticEvent)otherVal != null);
            }
        }

        /// <summary>
        /// Sealed override of object.Equals. "as" turns null and foreign types into false;
        /// otherwise it forwards to Equals(SyntheticEvent), which compares payloads without a
        /// comparer.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            // Accepts any case subclass, since all derive from SyntheticEvent; the tag check
            // inside the forwarded call separates the cases.
            SyntheticEvent syntheticEvent = obj as SyntheticEvent;
            if (syntheticEvent != null)
            {
                return this.Equals(syntheticEvent);
            }
            else
            {
                // null, or an object that is not a SyntheticEvent.
                return false;
            }
        }

        /// <summary>
        /// Tag 0 case holding a StructureChangedEvent. It is not sealed, but its constructor is
        /// internal, so only this assembly can create or derive it; outside code gets instances
        /// from NewStructureChanged. The debugger shows it through StructureChangedDebugTypeProxy
        /// and the shared __DebugDisplay text.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(StructureChangedDebugTypeProxy))]
        public class StructureChanged : SyntheticEvent
        {
            /// <summary>
            /// Payload, assigned once by the constructor and read by Item, by the debugger proxy
            /// and by the base class's equality, ordering and hashing. It is hidden from the
            /// debugger so only Item appears.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly StructureChangedEvent item;

            /// <summary>
            /// Passes 0 to the base; that number is the whole link between this class and
            /// IsStructureChanged, the tag 0 branches and hash offset 0. If it changed, the base
            /// methods would cast events of this class to a different subclass and throw
            /// InvalidCastException.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            internal StructureChanged(StructureChangedEvent item) : base(0)
            {
                this.item = item;
            }

            /// <summary>
            /// Read-only access to the payload. The CompilationMapping marks it as field 0 of case
            /// 0 for FSharp.Core reflection.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public StructureChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Tag 1 case carrying a StructureInvertedEvent; instances come from NewStructureInverted,
        /// and StructureInvertedDebugTypeProxy supplies its debugger view.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(StructureInvertedDebugTypeProxy))]
        public class StructureInverted : SyntheticEvent
        {
            /// <summary>
            /// The StructureInvertedEvent payload, read directly by the base class's tag 1
            /// branches.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly StructureInvertedEvent item;

            /// <summary>
            /// Fixes tag 1, which places this case second in sort order and gives it hash offset
            /// 64.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            internal StructureInverted(StructureInvertedEvent item) : base(1)
            {
                this.item = item;
            }

            /// <summary>
            /// Field 0 of case 1 in FSharp.Core's mapping; returns the stored payload.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public StructureInvertedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Tag 2 case wrapping a CalendarEditedEvent, created through NewCalendarEdited.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(CalendarEditedDebugTypeProxy))]
        public class CalendarEdited : SyntheticEvent
        {
            /// <summary>
            /// Readonly, so the event keeps the same payload for its lifetime; equality and hashing
            /// read it on each call.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly CalendarEditedEvent item;

            /// <summary>
            /// Passes 2 to the base; IsCalendarEdited and the tag 2 branches of Equals, CompareTo
            /// and GetHashCode depend on this value.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            internal CalendarEdited(CalendarEditedEvent item) : base(2)
            {
                this.item = item;
            }

            /// <summary>
            /// Exposes the CalendarEditedEvent; marked as field 0 of case 2.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode]
            public CalendarEditedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Tag 3 case. Its class name is CalendarReassigned while its payload type is
        /// ActivityCalendarReassignedEvent; instances come from NewCalendarReassigned.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(CalendarReassignedDebugTypeProxy))]
        public class CalendarReassigned : SyntheticEvent
        {
            /// <summary>
            /// Holds the ActivityCalendarReassignedEvent that the base class compares and hashes in
            /// its tag 3 branches.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly ActivityCalendarReassignedEvent item;

            /// <summary>
            /// Fixes tag 3 and hash offset 192.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            internal CalendarReassigned(ActivityCalendarReassignedEvent item) : base(3)
            {
                this.item = item;
            }

            /// <summary>
            /// Returns the ActivityCalendarReassignedEvent; field 0 of case 3 in the mapping.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
            [DebuggerNonUserCode]
            public ActivityCalendarReassignedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Tag 4 case holding an ActivityTypeChangedEvent, built by NewActivityTypeChanged.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(ActivityTypeChangedDebugTypeProxy))]
        public class ActivityTypeChanged : SyntheticEvent
        {
            /// <summary>
            /// The payload, consulted by the base class's tag 4 branches and by
            /// ActivityTypeChangedDebugTypeProxy.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly ActivityTypeChangedEvent item;

            /// <summary>
            /// Passes 4; this is the first tag whose hash offset (257) includes a non-zero n
            /// &gt;&gt; 2 term.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            internal ActivityTypeChanged(ActivityTypeChangedEvent item) : base(4)
            {
                this.item = item;
            }

            /// <summary>
            /// Field 0 of case 4; returns the stored ActivityTypeChangedEvent.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            [DebuggerNonUserCode]
            public ActivityTypeChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Tag 5 case carrying a ConstraintChangedEvent; created through NewConstraintChanged.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(ConstraintChangedDebugTypeProxy))]
        public class ConstraintChanged : SyntheticEvent
        {
            /// <summary>
            /// Payload compared, hashed and printed on behalf of this case.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly ConstraintChangedEvent item;

            /// <summary>
            /// Passes 5 to the base, placing the case between ActivityTypeChanged and
            /// ActualStartImproperlyChanged in sort order.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            internal ConstraintChanged(ConstraintChangedEvent item) : base(5)
            {
                this.item = item;
            }

            /// <summary>
            /// Field 0 of case 5; returns the ConstraintChangedEvent.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
            [DebuggerNonUserCode]
            public ConstraintChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Tag 6 case carrying an ActualStartImproperlyChangedEvent, made by
        /// NewActualStartImproperlyChanged.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(ActualStartImproperlyChangedDebugTypeProxy))]
        public class ActualStartImproperlyChanged : SyntheticEvent
        {
            /// <summary>
            /// The payload read by Item and by the base class's tag 6 branches.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly ActualStartImproperlyChangedEvent item;

            /// <summary>
            /// Fixes tag 6 and hash offset 385.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            internal ActualStartImproperlyChanged(ActualStartImproperlyChangedEvent item) : base(6)
            {
                this.item = item;
            }

            /// <summary>
            /// Field 0 of case 6 in FSharp.Core's mapping.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
            [DebuggerNonUserCode]
            public ActualStartImproperlyChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Tag 7 case carrying an ActualFinishImproperlyChangedEvent, created by
        /// NewActualFinishImproperlyChanged.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(ActualFinishImproperlyChangedDebugTypeProxy))]
        public class ActualFinishImproperlyChanged : SyntheticEvent
        {
            /// <summary>
            /// Readonly payload; nothing in this type replaces it after construction.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly ActualFinishImproperlyChangedEvent item;

            /// <summary>
            /// Passes 7, so IsActualFinishImproperlyChanged returns true for instances of this
            /// class and the tag 7 branches cast to it.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            internal ActualFinishImproperlyChanged(ActualFinishImproperlyChangedEvent item) : base(7)
            {
                this.item = item;
            }

            /// <summary>
            /// Returns the ActualFinishImproperlyChangedEvent; field 0 of case 7.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
            [DebuggerNonUserCode]
            public ActualFinishImproperlyChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Tag 8 case wrapping a ForecastDurationChangedEvent, built by NewForecastDurationChanged.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(ForecastDurationChangedDebugTypeProxy))]
        public class ForecastDurationChanged : SyntheticEvent
        {
            /// <summary>
            /// The payload the base class compares when both events carry tag 8.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly ForecastDurationChangedEvent item;

            /// <summary>
            /// Fixes tag 8, which gives hash offset 514.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            internal ForecastDurationChanged(ForecastDurationChangedEvent item) : base(8)
            {
                this.item = item;
            }

            /// <summary>
            /// Field 0 of case 8; exposes the ForecastDurationChangedEvent.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
            [DebuggerNonUserCode]
            public ForecastDurationChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Tag 9 case carrying a SuspendResumeChangedEvent, created through
        /// NewSuspendResumeChanged.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(SuspendResumeChangedDebugTypeProxy))]
        public class SuspendResumeChanged : SyntheticEvent
        {
            /// <summary>
            /// Payload read by the tag 9 branches of Equals, CompareTo and GetHashCode.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly SuspendResumeChangedEvent item;

            /// <summary>
            /// Passes 9 to the base; hash offset 578.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            internal SuspendResumeChanged(SuspendResumeChangedEvent item) : base(9)
            {
                this.item = item;
            }

            /// <summary>
            /// Field 0 of case 9; returns the SuspendResumeChangedEvent.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
            [DebuggerNonUserCode]
            public SuspendResumeChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Tag 10 case holding an ActivityWbsNodeChangedEvent, made by NewActivityWbsNodeChanged.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(ActivityWbsNodeChangedDebugTypeProxy))]
        public class ActivityWbsNodeChanged : SyntheticEvent
        {
            /// <summary>
            /// The payload; ActivityWbsNodeChangedDebugTypeProxy reads this field directly.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly ActivityWbsNodeChangedEvent item;

            /// <summary>
            /// Fixes tag 10, so this case sorts just before ActivityNameChanged.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            internal ActivityWbsNodeChanged(ActivityWbsNodeChangedEvent item) : base(10)
            {
                this.item = item;
            }

            /// <summary>
            /// Field 0 of case 10 in the mapping; returns the ActivityWbsNodeChangedEvent.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
            [DebuggerNonUserCode]
            public ActivityWbsNodeChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Tag 11 case carrying an ActivityNameChangedEvent, built by NewActivityNameChanged.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(ActivityNameChangedDebugTypeProxy))]
        public class ActivityNameChanged : SyntheticEvent
        {
            /// <summary>
            /// Payload compared and hashed in the base class's tag 11 branches.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly ActivityNameChangedEvent item;

            /// <summary>
            /// Passes 11; hash offset 706.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            internal ActivityNameChanged(ActivityNameChangedEvent item) : base(11)
            {
                this.item = item;
            }

            /// <summary>
            /// Field 0 of case 11; exposes the ActivityNameChangedEvent.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
            [DebuggerNonUserCode]
            public ActivityNameChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Tag 12 case carrying an ActivityExternalEarlyStartChangedEvent, created by
        /// NewActivityExternalEarlyStartChanged.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(ActivityExternalEarlyStartChangedDebugTypeProxy))]
        public class ActivityExternalEarlyStartChanged : SyntheticEvent
        {
            /// <summary>
            /// Readonly payload used by Item, the debugger proxy and the base class's tag 12
            /// branches.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly ActivityExternalEarlyStartChangedEvent item;

            /// <summary>
            /// Fixes tag 12, whose hash offset 771 is the first to include n &gt;&gt; 2 = 3.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            internal ActivityExternalEarlyStartChanged(ActivityExternalEarlyStartChangedEvent item) : base(12)
            {
                this.item = item;
            }

            /// <summary>
            /// Field 0 of case 12; returns the ActivityExternalEarlyStartChangedEvent.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
            [DebuggerNonUserCode]
            public ActivityExternalEarlyStartChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Tag 13 case carrying an ActivityExternalPredecessorModifiedEvent, made by
        /// NewActivityExternalPredecessorModified.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(ActivityExternalPredecessorModifiedDebugTypeProxy))]
        public class ActivityExternalPredecessorModified : SyntheticEvent
        {
            /// <summary>
            /// The payload consulted whenever two tag 13 events are compared or tested for
            /// equality.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly ActivityExternalPredecessorModifiedEvent item;

            /// <summary>
            /// Passes 13 to the base; hash offset 835.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            internal ActivityExternalPredecessorModified(ActivityExternalPredecessorModifiedEvent item) : base(13)
            {
                this.item = item;
            }

            /// <summary>
            /// Field 0 of case 13; exposes the ActivityExternalPredecessorModifiedEvent.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
            [DebuggerNonUserCode]
            public ActivityExternalPredecessorModifiedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Tag 14 case wrapping a LagChangedEvent, created through NewLagChanged.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(LagChangedDebugTypeProxy))]
        public class LagChanged : SyntheticEvent
        {
            /// <summary>
            /// Payload read by the base class's tag 14 branches and by LagChangedDebugTypeProxy.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly LagChangedEvent item;

            /// <summary>
            /// Fixes tag 14 and hash offset 899.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            internal LagChanged(LagChangedEvent item) : base(14)
            {
                this.item = item;
            }

            /// <summary>
            /// Field 0 of case 14; returns the LagChangedEvent.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 14, 0)]
            [DebuggerNonUserCode]
            public LagChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Tag 15 case carrying a WbsNodeAddedOrRemovedEvent, built by NewWbsNodeAddedOrRemoved.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(WbsNodeAddedOrRemovedDebugTypeProxy))]
        public class WbsNodeAddedOrRemoved : SyntheticEvent
        {
            /// <summary>
            /// The payload; anything that tells two events of this case apart lives here, since
            /// they share the same tag.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly WbsNodeAddedOrRemovedEvent item;

            /// <summary>
            /// Passes 15; hash offset 963.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            internal WbsNodeAddedOrRemoved(WbsNodeAddedOrRemovedEvent item) : base(15)
            {
                this.item = item;
            }

            /// <summary>
            /// Field 0 of case 15; exposes the WbsNodeAddedOrRemovedEvent.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 15, 0)]
            [DebuggerNonUserCode]
            public WbsNodeAddedOrRemovedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Tag 16 case holding a WbsNodeNameChangedEvent, made by NewWbsNodeNameChanged.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(WbsNodeNameChangedDebugTypeProxy))]
        public class WbsNodeNameChanged : SyntheticEvent
        {
            /// <summary>
            /// Payload used in the base class's tag 16 branches.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly WbsNodeNameChangedEvent item;

            /// <summary>
            /// Fixes tag 16; its hash offset 1028 is the first to include n &gt;&gt; 2 = 4.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            internal WbsNodeNameChanged(WbsNodeNameChangedEvent item) : base(16)
            {
                this.item = item;
            }

            /// <summary>
            /// Field 0 of case 16 in the mapping; returns the WbsNodeNameChangedEvent.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 16, 0)]
            [DebuggerNonUserCode]
            public WbsNodeNameChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Tag 17 case carrying a StartToStartLagModeChangedEvent, created by
        /// NewStartToStartLagModeChanged.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(StartToStartLagModeChangedDebugTypeProxy))]
        public class StartToStartLagModeChanged : SyntheticEvent
        {
            /// <summary>
            /// Readonly payload compared, hashed and printed for this case.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly StartToStartLagModeChangedEvent item;

            /// <summary>
            /// Passes 17 to the base; hash offset 1092.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            internal StartToStartLagModeChanged(StartToStartLagModeChangedEvent item) : base(17)
            {
                this.item = item;
            }

            /// <summary>
            /// Field 0 of case 17; exposes the StartToStartLagModeChangedEvent.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 17, 0)]
            [DebuggerNonUserCode]
            public StartToStartLagModeChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Tag 18 case carrying an AreExternalRelationshipsActiveChangedEvent, built by
        /// NewAreExternalRelationshipsActiveChanged.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(AreExternalRelationshipsActiveChangedDebugTypeProxy))]
        public class AreExternalRelationshipsActiveChanged : SyntheticEvent
        {
            /// <summary>
            /// The payload the base class reaches in its tag 18 branches.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly AreExternalRelationshipsActiveChangedEvent item;

            /// <summary>
            /// Fixes tag 18, placing this case second to last in sort order; hash offset 1156.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            internal AreExternalRelationshipsActiveChanged(AreExternalRelationshipsActiveChangedEvent item) : base(18)
            {
                this.item = item;
            }

            /// <summary>
            /// Field 0 of case 18; returns the AreExternalRelationshipsActiveChangedEvent.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 18, 0)]
            [DebuggerNonUserCode]
            public AreExternalRelationshipsActiveChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Tag 19 case, the last in sort order, carrying a ProgressedSchedulingModeChangedEvent;
        /// created through NewProgressedSchedulingModeChanged.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(ProgressedSchedulingModeChangedDebugTypeProxy))]
        public class ProgressedSchedulingModeChanged : SyntheticEvent
        {
            /// <summary>
            /// Payload read by the innermost branches of the base class's comparison ladders.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly ProgressedSchedulingModeChangedEvent item;

            /// <summary>
            /// Passes 19, the highest tag; hash offset 1220.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            internal ProgressedSchedulingModeChanged(ProgressedSchedulingModeChangedEvent item) : base(19)
            {
                this.item = item;
            }

            /// <summary>
            /// Field 0 of case 19; exposes the ProgressedSchedulingModeChangedEvent.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 19, 0)]
            [DebuggerNonUserCode]
            public ProgressedSchedulingModeChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for StructureChanged, named by that class's DebuggerTypeProxy attribute.
        /// The debugger constructs it with the inspected event and lists its public members, so a
        /// watch window shows a single Item entry instead of the hidden item field.
        /// </summary>
        [SpecialName]
        internal class StructureChangedDebugTypeProxy
        {
            /// <summary>
            /// The inspected event; hidden so that the view lists only Item.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SyntheticEvent.StructureChanged _obj;

            /// <summary>
            /// Called by the debugger with the event being displayed; the reference is kept for
            /// Item to read.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            public StructureChangedDebugTypeProxy(SyntheticEvent.StructureChanged obj)
            {
                this._obj = obj;
            }

            /// <summary>
            /// Reads the internal item field directly, which the proxy can do because it is nested
            /// in SyntheticEvent.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public StructureChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for StructureInverted, showing its StructureInvertedEvent as one Item
        /// entry.
        /// </summary>
        [SpecialName]
        internal class StructureInvertedDebugTypeProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SyntheticEvent.StructureInverted _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            public StructureInvertedDebugTypeProxy(SyntheticEvent.StructureInverted obj)
            {
                this._obj = obj;
            }

            /// <summary>
            /// Returns the tag 1 payload straight from the field.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public StructureInvertedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for CalendarEdited; the debugger creates it per inspected event.
        /// </summary>
        [SpecialName]
        internal class CalendarEditedDebugTypeProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SyntheticEvent.CalendarEdited _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            public CalendarEditedDebugTypeProxy(SyntheticEvent.CalendarEdited obj)
            {
                this._obj = obj;
            }

            /// <summary>
            /// Exposes the CalendarEditedEvent of the inspected event.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode]
            public CalendarEditedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for CalendarReassigned; its Item is typed as
        /// ActivityCalendarReassignedEvent, matching the case's payload.
        /// </summary>
        [SpecialName]
        internal class CalendarReassignedDebugTypeProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SyntheticEvent.CalendarReassigned _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            public CalendarReassignedDebugTypeProxy(SyntheticEvent.CalendarReassigned obj)
            {
                this._obj = obj;
            }

            /// <summary>
            /// Returns the ActivityCalendarReassignedEvent held by the inspected event.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
            [DebuggerNonUserCode]
            public ActivityCalendarReassignedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for ActivityTypeChanged, replacing the hidden field with an Item entry.
        /// </summary>
        [SpecialName]
        internal class ActivityTypeChangedDebugTypeProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SyntheticEvent.ActivityTypeChanged _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            public ActivityTypeChangedDebugTypeProxy(SyntheticEvent.ActivityTypeChanged obj)
            {
                this._obj = obj;
            }

            /// <summary>
            /// Reads the tag 4 payload from the internal field.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            [DebuggerNonUserCode]
            public ActivityTypeChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for ConstraintChanged.
        /// </summary>
        [SpecialName]
        internal class ConstraintChangedDebugTypeProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SyntheticEvent.ConstraintChanged _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            public ConstraintChangedDebugTypeProxy(SyntheticEvent.ConstraintChanged obj)
            {
                this._obj = obj;
            }

            /// <summary>
            /// Exposes the ConstraintChangedEvent of the inspected event.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
            [DebuggerNonUserCode]
            public ConstraintChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for ActualStartImproperlyChanged, showing its payload as Item.
        /// </summary>
        [SpecialName]
        internal class ActualStartImproperlyChangedDebugTypeProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SyntheticEvent.ActualStartImproperlyChanged _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            public ActualStartImproperlyChangedDebugTypeProxy(SyntheticEvent.ActualStartImproperlyChanged obj)
            {
                this._obj = obj;
            }

            /// <summary>
            /// Returns the tag 6 payload from the internal field.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
            [DebuggerNonUserCode]
            public ActualStartImproperlyChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for ActualFinishImproperlyChanged.
        /// </summary>
        [SpecialName]
        internal class ActualFinishImproperlyChangedDebugTypeProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SyntheticEvent.ActualFinishImproperlyChanged _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            public ActualFinishImproperlyChangedDebugTypeProxy(SyntheticEvent.ActualFinishImproperlyChanged obj)
            {
                this._obj = obj;
            }

            /// <summary>
            /// Exposes the ActualFinishImproperlyChangedEvent.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
            [DebuggerNonUserCode]
            public ActualFinishImproperlyChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for ForecastDurationChanged, created by the debugger for each inspected
        /// event of tag 8.
        /// </summary>
        [SpecialName]
        internal class ForecastDurationChangedDebugTypeProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SyntheticEvent.ForecastDurationChanged _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            public ForecastDurationChangedDebugTypeProxy(SyntheticEvent.ForecastDurationChanged obj)
            {
                this._obj = obj;
            }

            /// <summary>
            /// Returns the ForecastDurationChangedEvent.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
            [DebuggerNonUserCode]
            public ForecastDurationChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for SuspendResumeChanged.
        /// </summary>
        [SpecialName]
        internal class SuspendResumeChangedDebugTypeProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SyntheticEvent.SuspendResumeChanged _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            public SuspendResumeChangedDebugTypeProxy(SyntheticEvent.SuspendResumeChanged obj)
            {
                this._obj = obj;
            }

            /// <summary>
            /// Reads the tag 9 payload from the internal field.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
            [DebuggerNonUserCode]
            public SuspendResumeChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for ActivityWbsNodeChanged, listing only Item.
        /// </summary>
        [SpecialName]
        internal class ActivityWbsNodeChangedDebugTypeProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SyntheticEvent.ActivityWbsNodeChanged _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            public ActivityWbsNodeChangedDebugTypeProxy(SyntheticEvent.ActivityWbsNodeChanged obj)
            {
                this._obj = obj;
            }

            /// <summary>
            /// Exposes the ActivityWbsNodeChangedEvent.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
            [DebuggerNonUserCode]
            public ActivityWbsNodeChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for ActivityNameChanged.
        /// </summary>
        [SpecialName]
        internal class ActivityNameChangedDebugTypeProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SyntheticEvent.ActivityNameChanged _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            public ActivityNameChangedDebugTypeProxy(SyntheticEvent.ActivityNameChanged obj)
            {
                this._obj = obj;
            }

            /// <summary>
            /// Returns the tag 11 payload.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
            [DebuggerNonUserCode]
            public ActivityNameChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for ActivityExternalEarlyStartChanged.
        /// </summary>
        [SpecialName]
        internal class ActivityExternalEarlyStartChangedDebugTypeProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SyntheticEvent.ActivityExternalEarlyStartChanged _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            public ActivityExternalEarlyStartChangedDebugTypeProxy(SyntheticEvent.ActivityExternalEarlyStartChanged obj)
            {
                this._obj = obj;
            }

            /// <summary>
            /// Exposes the ActivityExternalEarlyStartChangedEvent read from the internal field.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
            [DebuggerNonUserCode]
            public ActivityExternalEarlyStartChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for ActivityExternalPredecessorModified.
        /// </summary>
        [SpecialName]
        internal class ActivityExternalPredecessorModifiedDebugTypeProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SyntheticEvent.ActivityExternalPredecessorModified _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            public ActivityExternalPredecessorModifiedDebugTypeProxy(SyntheticEvent.ActivityExternalPredecessorModified obj)
            {
                this._obj = obj;
            }

            /// <summary>
            /// Returns the tag 13 payload.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
            [DebuggerNonUserCode]
            public ActivityExternalPredecessorModifiedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for LagChanged, showing the LagChangedEvent as Item.
        /// </summary>
        [SpecialName]
        internal class LagChangedDebugTypeProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SyntheticEvent.LagChanged _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            public LagChangedDebugTypeProxy(SyntheticEvent.LagChanged obj)
            {
                this._obj = obj;
            }

            /// <summary>
            /// Reads the LagChangedEvent from the inspected event's internal field.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 14, 0)]
            [DebuggerNonUserCode]
            public LagChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for WbsNodeAddedOrRemoved.
        /// </summary>
        [SpecialName]
        internal class WbsNodeAddedOrRemovedDebugTypeProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SyntheticEvent.WbsNodeAddedOrRemoved _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            public WbsNodeAddedOrRemovedDebugTypeProxy(SyntheticEvent.WbsNodeAddedOrRemoved obj)
            {
                this._obj = obj;
            }

            /// <summary>
            /// Exposes the tag 15 payload.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 15, 0)]
            [DebuggerNonUserCode]
            public WbsNodeAddedOrRemovedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for WbsNodeNameChanged.
        /// </summary>
        [SpecialName]
        internal class WbsNodeNameChangedDebugTypeProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SyntheticEvent.WbsNodeNameChanged _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            public WbsNodeNameChangedDebugTypeProxy(SyntheticEvent.WbsNodeNameChanged obj)
            {
                this._obj = obj;
            }

            /// <summary>
            /// Returns the WbsNodeNameChangedEvent.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 16, 0)]
            [DebuggerNonUserCode]
            public WbsNodeNameChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for StartToStartLagModeChanged.
        /// </summary>
        [SpecialName]
        internal class StartToStartLagModeChangedDebugTypeProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SyntheticEvent.StartToStartLagModeChanged _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            public StartToStartLagModeChangedDebugTypeProxy(SyntheticEvent.StartToStartLagModeChanged obj)
            {
                this._obj = obj;
            }

            /// <summary>
            /// Exposes the tag 17 payload.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 17, 0)]
            [DebuggerNonUserCode]
            public StartToStartLagModeChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for AreExternalRelationshipsActiveChanged.
        /// </summary>
        [SpecialName]
        internal class AreExternalRelationshipsActiveChangedDebugTypeProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SyntheticEvent.AreExternalRelationshipsActiveChanged _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            public AreExternalRelationshipsActiveChangedDebugTypeProxy(SyntheticEvent.AreExternalRelationshipsActiveChanged obj)
            {
                this._obj = obj;
            }

            /// <summary>
            /// Returns the AreExternalRelationshipsActiveChangedEvent.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 18, 0)]
            [DebuggerNonUserCode]
            public AreExternalRelationshipsActiveChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for ProgressedSchedulingModeChanged, the last of the twenty proxies, one
        /// per case.
        /// </summary>
        [SpecialName]
        internal class ProgressedSchedulingModeChangedDebugTypeProxy
        {
            /// <summary>
            /// The inspected tag 19 event, hidden so that only Item shows.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SyntheticEvent.ProgressedSchedulingModeChanged _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SyntheticEvent))]
            [DebuggerNonUserCode]
            public ProgressedSchedulingModeChangedDebugTypeProxy(SyntheticEvent.ProgressedSchedulingModeChanged obj)
            {
                this._obj = obj;
            }

            /// <summary>
            /// Returns the ProgressedSchedulingModeChangedEvent straight from the internal field.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 19, 0)]
            [DebuggerNonUserCode]
            public ProgressedSchedulingModeChangedEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }
    }
}
