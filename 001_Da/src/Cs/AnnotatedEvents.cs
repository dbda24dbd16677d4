/*
 * Models twenty kinds of schedule change event as one closed union: an abstract base class carries
 * an integer tag from 0 to 19, and each nested case class fixes its tag in its constructor and
 * holds a single readonly payload. Callers build values through the static New* factories, pick
 * the case with the Is* properties or Tag, and read the payload through the case class Item
 * property after a type test or cast. Equality, hashing and ordering all dispatch on the tag first
 * and only then look at payloads, so values of different cases are never equal and always order by
 * tag number. The nested *Proxy classes serve only the debugger, which shows them in place of a
 * case object, and the FSharp.Core CompilationMapping attributes let F# reflection and structured
 * printing treat the type as a union with one field per case.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Core.LanguagePrimitives;

namespace Da {
  /// <summary>
  /// Abstract root of the union. Its constructor is internal, so only code in this assembly can
  /// derive from it, and the shown case classes each pass a distinct tag. The comparison, hashing
  /// and equality switches below rely on that one-to-one mapping from tag to case class and cast to
  /// the class for a tag without checking it. CompilationMapping SumType marks the class as a union
  /// for FSharp.Core reflection, StructLayout Auto lets the runtime choose field order, and
  /// Serializable allows runtime serialization of the tag and payload fields.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.SumType)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  public abstract class AnnotatedSyntheticEvent : IComparable<AnnotatedSyntheticEvent>, IEquatable<AnnotatedSyntheticEvent>, IComparable, IStructuralEquatable, IStructuralComparable {
    /// <summary>
    /// Case number, written once by the base constructor and never changed afterwards. Each value
    /// from 0 to 19 belongs to exactly one nested case class; the Is* properties, Tag and every
    /// switch in this class read it. A new case needs an unused number, a factory, an Is* property
    /// and a matching branch in each switch, placed before the default branches, which all assume
    /// tag 19.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// DynamicDependency tells the trimmer to keep this type's fields, properties and nested types
    /// whenever this constructor is kept, because FSharp.Core reflection, structured printing and
    /// the debugger proxies reach the case fields by reflection rather than by direct reference.
    /// The constructor records only the tag; the payload lives in the case class.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
    [DebuggerNonUserCode]
    internal AnnotatedSyntheticEvent(int _tag) { this._tag = _tag; }
    /// <summary>
    /// Factory for case 0. The UnionCase index on this method must equal the tag the case class
    /// constructor passes to the base, since FSharp.Core reflection pairs factory, case class and
    /// tag by that number. The payload is stored exactly as passed, with no validation.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    [DebuggerNonUserCode]
    public static AnnotatedSyntheticEvent NewAnnotatedStructureChanged(EventTriple<int, int, StructureChangedEvent> item) { return new AnnotatedStructureChanged(item); }
    /// <summary>
    /// Tests the stored tag, not the runtime type, so it is a single integer comparison.
    /// DebuggerBrowsable Never keeps all twenty of these flags out of debugger views.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsAnnotatedStructureChanged { get { return this._tag == 0; } }
    /// <summary>
    /// Factory for case 1; same pattern as case 0, with a StructureInvertedEvent inside an
    /// EventTriple whose first two type arguments are int.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    [DebuggerNonUserCode]
    public static AnnotatedSyntheticEvent NewAnnotatedStructureInverted(EventTriple<int, int, StructureInvertedEvent> item) { return new AnnotatedStructureInverted(item); }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsAnnotatedStructureInverted { get { return this._tag == 1; } }
    /// <summary>
    /// Case 2 is the only case whose payload is an EventPair, and its type arguments are reversed
    /// relative to the triples: the event type comes first and the int second, whereas every
    /// EventTriple and SecondaryEventTriple here leads with two ints.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    [DebuggerNonUserCode]
    public static AnnotatedSyntheticEvent NewAnnotatedCalendarEdited(EventPair<CalendarEditedEvent, int> item) { return new AnnotatedCalendarEdited(item); }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsAnnotatedCalendarEdited { get { return this._tag == 2; } }
    /// <summary>
    /// Case 3 wraps an ActivityCalendarReassignedEvent; the case name drops the Activity prefix, so
    /// search by payload type when looking for where this case is built.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    [DebuggerNonUserCode]
    public static AnnotatedSyntheticEvent NewAnnotatedCalendarReassigned(EventTriple<int, int, ActivityCalendarReassignedEvent> item) { return new AnnotatedCalendarReassigned(item); }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsAnnotatedCalendarReassigned { get { return this._tag == 3; } }
    /// <summary>
    /// Factory for case 4, payload EventTriple of two ints and an ActivityTypeChangedEvent; the
    /// returned object reports Tag 4.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    [DebuggerNonUserCode]
    public static AnnotatedSyntheticEvent NewAnnotatedActivityTypeChanged(EventTriple<int, int, ActivityTypeChangedEvent> item) { return new AnnotatedActivityTypeChanged(item); }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsAnnotatedActivityTypeChanged { get { return this._tag == 4; } }
    /// <summary>
    /// Factory for case 5, payload EventTriple of two ints and a ConstraintChangedEvent; the
    /// returned object reports Tag 5.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    [DebuggerNonUserCode]
    public static AnnotatedSyntheticEvent NewAnnotatedConstraintChanged(EventTriple<int, int, ConstraintChangedEvent> item) { return new AnnotatedConstraintChanged(item); }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsAnnotatedConstraintChanged { get { return this._tag == 5; } }
    /// <summary>
    /// Cases 6 and 7 mirror each other, one for the actual start and one for the actual finish
    /// event type, each wrapped in the same EventTriple shape.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
    [DebuggerNonUserCode]
    public static AnnotatedSyntheticEvent NewAnnotatedActualStartImproperlyChanged(EventTriple<int, int, ActualStartImproperlyChangedEvent> item) { return new AnnotatedActualStartImproperlyChanged(item); }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsAnnotatedActualStartImproperlyChanged { get { return this._tag == 6; } }
    [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
    [DebuggerNonUserCode]
    public static AnnotatedSyntheticEvent NewAnnotatedActualFinishImproperlyChanged(EventTriple<int, int, ActualFinishImproperlyChangedEvent> item) { return new AnnotatedActualFinishImproperlyChanged(item); }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsAnnotatedActualFinishImproperlyChanged { get { return this._tag == 7; } }
    /// <summary>
    /// Cases 8 and 11 take a SecondaryEventTriple instead of an EventTriple. Comparison, hashing
    /// and equality treat both wrappers alike, handing them to the FSharp.Core generic helpers, so
    /// whatever ordering and equality SecondaryEventTriple defines is what these cases inherit.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
    [DebuggerNonUserCode]
    public static AnnotatedSyntheticEvent NewAnnotatedForecastDurationChanged(SecondaryEventTriple<int, int, ForecastDurationChangedEvent> item) { return new AnnotatedForecastDurationChanged(item); }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsAnnotatedForecastDurationChanged { get { return this._tag == 8; } }
    /// <summary>
    /// Factory for case 9, payload EventTriple of two ints and a SuspendResumeChangedEvent.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
    [DebuggerNonUserCode]
    public static AnnotatedSyntheticEvent NewAnnotatedSuspendResumeChanged(EventTriple<int, int, SuspendResumeChangedEvent> item) { return new AnnotatedSuspendResumeChanged(item); }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsAnnotatedSuspendResumeChanged { get { return this._tag == 9; } }
    /// <summary>
    /// Factory for case 10, payload EventTriple of two ints and an ActivityWbsNodeChangedEvent.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
    [DebuggerNonUserCode]
    public static AnnotatedSyntheticEvent NewAnnotatedActivityWbsNodeChanged(EventTriple<int, int, ActivityWbsNodeChangedEvent> item) { return new AnnotatedActivityWbsNodeChanged(item); }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsAnnotatedActivityWbsNodeChanged { get { return this._tag == 10; } }
    /// <summary>
    /// Second of the two SecondaryEventTriple cases, holding an ActivityNameChangedEvent with two
    /// leading ints.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
    [DebuggerNonUserCode]
    public static AnnotatedSyntheticEvent NewAnnotatedActivityNameChanged(SecondaryEventTriple<int, int, ActivityNameChangedEvent> item) { return new AnnotatedActivityNameChanged(item); }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsAnnotatedActivityNameChanged { get { return this._tag == 11; } }
    /// <summary>
    /// Cases 12 and 13 carry the external early start and external predecessor event types, both in
    /// the common EventTriple shape.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
    [DebuggerNonUserCode]
    public static AnnotatedSyntheticEvent NewAnnotatedActivityExternalEarlyStartChanged(EventTriple<int, int, ActivityExternalEarlyStartChangedEvent> item) { return new AnnotatedActivityExternalEarlyStartChanged(item); }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsAnnotatedActivityExternalEarlyStartChanged { get { return this._tag == 12; } }
    [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
    [DebuggerNonUserCode]
    public static AnnotatedSyntheticEvent NewAnnotatedActivityExternalPredecessorModified(EventTriple<int, int, ActivityExternalPredecessorModifiedEvent> item) { return new AnnotatedActivityExternalPredecessorModified(item); }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsAnnotatedActivityExternalPredecessorModified { get { return this._tag == 13; } }
    /// <summary>
    /// Case 14 is the last wrapped case; from here on every switch changes from the FSharp.Core
    /// generic helpers to direct calls on the payload.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
    [DebuggerNonUserCode]
    public static AnnotatedSyntheticEvent NewAnnotatedLagChanged(EventTriple<int, int, LagChangedEvent> item) { return new AnnotatedLagChanged(item); }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsAnnotatedLagChanged { get { return this._tag == 14; } }
    /// <summary>
    /// From case 15 on, payloads are bare event values with no surrounding triple or pair. The
    /// comparison, hash and equality switches call these values' own comparer-taking CompareTo,
    /// GetHashCode and Equals methods directly, so each of the five payload types must provide
    /// those overloads.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 15)]
    [DebuggerNonUserCode]
    public static AnnotatedSyntheticEvent NewAnnotatedWbsNodeAddedOrRemoved(WbsNodeAddedOrRemovedEvent item) { return new AnnotatedWbsNodeAddedOrRemoved(item); }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsAnnotatedWbsNodeAddedOrRemoved { get { return this._tag == 15; } }
    /// <summary>
    /// Factory for case 16, payload a bare WbsNodeNameChangedEvent.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 16)]
    [DebuggerNonUserCode]
    public static AnnotatedSyntheticEvent NewAnnotatedWbsNodeNameChanged(WbsNodeNameChangedEvent item) { return new AnnotatedWbsNodeNameChanged(item); }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsAnnotatedWbsNodeNameChanged { get { return this._tag == 16; } }
    /// <summary>
    /// Factory for case 17, payload a bare StartToStartLagModeChangedEvent.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 17)]
    [DebuggerNonUserCode]
    public static AnnotatedSyntheticEvent NewAnnotatedStartToStartLagModeChanged(StartToStartLagModeChangedEvent item) { return new AnnotatedStartToStartLagModeChanged(item); }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsAnnotatedStartToStartLagModeChanged { get { return this._tag == 17; } }
    /// <summary>
    /// Factory for case 18, payload a bare AreExternalRelationshipsActiveChangedEvent.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 18)]
    [DebuggerNonUserCode]
    public static AnnotatedSyntheticEvent NewAnnotatedAreExternalRelationshipsActiveChanged(AreExternalRelationshipsActiveChangedEvent item) { return new AnnotatedAreExternalRelationshipsActiveChanged(item); }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsAnnotatedAreExternalRelationshipsActiveChanged { get { return this._tag == 18; } }
    /// <summary>
    /// Case 19 is the highest tag; the switches below reach it through their default branch rather
    /// than a case 19 label, so any tag they do not list is treated as this case.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 19)]
    [DebuggerNonUserCode]
    public static AnnotatedSyntheticEvent NewAnnotatedProgressedSchedulingModeChanged(ProgressedSchedulingModeChangedEvent item) { return new AnnotatedProgressedSchedulingModeChanged(item); }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsAnnotatedProgressedSchedulingModeChanged { get { return this._tag == 19; } }
    /// <summary>
    /// Public read of the case number, equal to the stored tag. Callers can switch on it once
    /// instead of running a chain of Is* tests; the numbers are the ones the case class
    /// constructors pass to the base.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public int Tag { get { return this._tag; } }
    /// <summary>
    /// Backs the DebuggerDisplay attribute on this class and on every case class. It formats
    /// through FSharp.Core printf with a structured %A pattern whose + flag includes non-public
    /// members, so the debugger line shows the case name and payload rather than the type name
    /// alone.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() { return PrintFormatToString<FSharpFunc<AnnotatedSyntheticEvent, string>>(new PrintfFormat<FSharpFunc<AnnotatedSyntheticEvent, string>, Unit, string, string, string>("%+0.8A")).Invoke(this); }
    /// <summary>
    /// Structured text of the whole value via FSharp.Core printf with %+A, the same printer as the
    /// debugger display but without its width and precision settings, so output length depends on
    /// the payload's size.
    /// </summary>
    public override string ToString() { return PrintFormatToString<FSharpFunc<AnnotatedSyntheticEvent, string>>(new PrintfFormat<FSharpFunc<AnnotatedSyntheticEvent, string>, Unit, string, string, AnnotatedSyntheticEvent>("%+A")).Invoke(this); }
    /// <summary>
    /// Total order over cases: a null argument sorts first, values of different cases order by tag
    /// number, and values of the same case order by payload. Payload comparison uses FSharp.Core's
    /// GenericComparer, so any comparer-aware parts inside the payloads follow F# generic
    /// comparison rules.
    /// </summary>
    public int CompareTo(AnnotatedSyntheticEvent obj) {
      if (this != null) {
        // A null argument sorts before this value, so the method returns +1 without looking at
        // tags.
        if (obj != null) {
          var x = this._tag;
          var y = obj._tag;
          // With different tags the result is x - y. Tags lie between 0 and 19, so the subtraction
          // cannot overflow and only its sign matters: tag 3 against tag 10 gives -7, so a
          // calendar reassignment sorts before an activity WBS node change whatever the payloads
          // hold.
          if (x == y) {
            // Equal tags imply the same case class, so each branch casts both operands to that
            // class and compares only the two payloads.
            switch (this.Tag) {
            // Cases 0 to 14 hold wrapped payloads, so comparison goes through FSharp.Core generic
            // comparison with GenericComparer, which picks structural or IComparable comparison
            // according to the payload type.
            case 0: { return HashCompare.GenericComparisonWithComparerIntrinsic(GenericComparer, ((AnnotatedStructureChanged)this).item, ((AnnotatedStructureChanged)obj).item); }
            case 1: { return HashCompare.GenericComparisonWithComparerIntrinsic(GenericComparer, ((AnnotatedStructureInverted)this).item, ((AnnotatedStructureInverted)obj).item); }
            case 2: { return HashCompare.GenericComparisonWithComparerIntrinsic(GenericComparer, ((AnnotatedCalendarEdited)this).item, ((AnnotatedCalendarEdited)obj).item); }
            case 3: { return HashCompare.GenericComparisonWithComparerIntrinsic(GenericComparer, ((AnnotatedCalendarReassigned)this).item, ((AnnotatedCalendarReassigned)obj).item); }
            case 4: { return HashCompare.GenericComparisonWithComparerIntrinsic(GenericComparer, ((AnnotatedActivityTypeChanged)this).item, ((AnnotatedActivityTypeChanged)obj).item); }
            case 5: { return HashCompare.GenericComparisonWithComparerIntrinsic(GenericComparer, ((AnnotatedConstraintChanged)this).item, ((AnnotatedConstraintChanged)obj).item); }
            case 6: { return HashCompare.GenericComparisonWithComparerIntrinsic(GenericComparer, ((AnnotatedActualStartImproperlyChanged)this).item, ((AnnotatedActualStartImproperlyChanged)obj).item); }
            case 7: { return HashCompare.GenericComparisonWithComparerIntrinsic(GenericComparer, ((AnnotatedActualFinishImproperlyChanged)this).item, ((AnnotatedActualFinishImproperlyChanged)obj).item); }
            // Case 8 compares SecondaryEventTriple payloads the same way as the EventTriple cases
            // around it.
            case 8: { return HashCompare.GenericComparisonWithComparerIntrinsic(GenericComparer, ((AnnotatedForecastDurationChanged)this).item, ((AnnotatedForecastDurationChanged)obj).item); }
            case 9: { return HashCompare.GenericComparisonWithComparerIntrinsic(GenericComparer, ((AnnotatedSuspendResumeChanged)this).item, ((AnnotatedSuspendResumeChanged)obj).item); }
            case 10: { return HashCompare.GenericComparisonWithComparerIntrinsic(GenericComparer, ((AnnotatedActivityWbsNodeChanged)this).item, ((AnnotatedActivityWbsNodeChanged)obj).item); }
            case 11: { return HashCompare.GenericComparisonWithComparerIntrinsic(GenericComparer, ((AnnotatedActivityNameChanged)this).item, ((AnnotatedActivityNameChanged)obj).item); }
            case 12: { return HashCompare.GenericComparisonWithComparerIntrinsic(GenericComparer, ((AnnotatedActivityExternalEarlyStartChanged)this).item, ((AnnotatedActivityExternalEarlyStartChanged)obj).item); }
            case 13: { return HashCompare.GenericComparisonWithComparerIntrinsic(GenericComparer, ((AnnotatedActivityExternalPredecessorModified)this).item, ((AnnotatedActivityExternalPredecessorModified)obj).item); }
            case 14: { return HashCompare.GenericComparisonWithComparerIntrinsic(GenericComparer, ((AnnotatedLagChanged)this).item, ((AnnotatedLagChanged)obj).item); }
            // Cases 15 to 18 call the payload's own comparer-taking CompareTo, passing
            // GenericComparer so nested values follow the same rules as in the generic branches
            // above.
            case 15: { return ((AnnotatedWbsNodeAddedOrRemoved)this).item.CompareTo(((AnnotatedWbsNodeAddedOrRemoved)obj).item, GenericComparer); }
            case 16: { return ((AnnotatedWbsNodeNameChanged)this).item.CompareTo(((AnnotatedWbsNodeNameChanged)obj).item, GenericComparer); }
            case 17: { return ((AnnotatedStartToStartLagModeChanged)this).item.CompareTo(((AnnotatedStartToStartLagModeChanged)obj).item, GenericComparer); }
            case 18: { return ((AnnotatedAreExternalRelationshipsActiveChanged)this).item.CompareTo(((AnnotatedAreExternalRelationshipsActiveChanged)obj).item, GenericComparer); }
            // Default branch covers tag 19. It casts without a check, so a case class with any
            // other unlisted tag would fail here with an invalid cast.
            default: { return ((AnnotatedProgressedSchedulingModeChanged)this).item.CompareTo(((AnnotatedProgressedSchedulingModeChanged)obj).item, GenericComparer); }
            }
          } else { return x - (y); }
        } else { return +1; }
      } else { if (obj != null) { return -1; } else { return 0; } }
    }
    /// <summary>
    /// Non-generic IComparable entry. The cast throws InvalidCastException for an object of another
    /// type; a null argument casts to null and the generic overload then returns +1.
    /// </summary>
    public int CompareTo(object obj) { return this.CompareTo((AnnotatedSyntheticEvent)obj); }
    /// <summary>
    /// IStructuralComparable entry: same tag-then-payload order as the generic CompareTo, but the
    /// caller's comparer is passed into every payload comparison, so a custom comparer reaches
    /// nested values. Unlike the object Equals overloads, it casts rather than type-testing.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) { var obj2 = (AnnotatedSyntheticEvent)obj; // Cast directly to the known type
      if (this != null) {
        // A null or cast-to-null argument sorts before this value, returning +1.
        if (obj2 != null) {
          var x = this._tag;
          var y = obj2._tag;
          // Different tags fall through to x - y, so the supplied comparer never affects ordering
          // between cases, only within one case.
          if (x == y) {
            switch (this.Tag) {
            // Payload comparison for the wrapped cases uses comp in place of GenericComparer;
            // otherwise identical to the generic CompareTo.
            case 0: { return HashCompare.GenericComparisonWithComparerIntrinsic(comp, ((AnnotatedStructureChanged)this).item, ((AnnotatedStructureChanged)obj2).item); }
            case 1: { return HashCompare.GenericComparisonWithComparerIntrinsic(comp, ((AnnotatedStructureInverted)this).item, ((AnnotatedStructureInverted)obj2).item); }
            case 2: { return HashCompare.GenericComparisonWithComparerIntrinsic(comp, ((AnnotatedCalendarEdited)this).item, ((AnnotatedCalendarEdited)obj2).item); }
            case 3: { return HashCompare.GenericComparisonWithComparerIntrinsic(comp, ((AnnotatedCalendarReassigned)this).item, ((AnnotatedCalendarReassigned)obj2).item); }
            case 4: { return HashCompare.GenericComparisonWithComparerIntrinsic(comp, ((AnnotatedActivityTypeChanged)this).item, ((AnnotatedActivityTypeChanged)obj2).item); }
            case 5: { return HashCompare.GenericComparisonWithComparerIntrinsic(comp, ((AnnotatedConstraintChanged)this).item, ((AnnotatedConstraintChanged)obj2).item); }
            case 6: { return HashCompare.GenericComparisonWithComparerIntrinsic(comp, ((AnnotatedActualStartImproperlyChanged)this).item, ((AnnotatedActualStartImproperlyChanged)obj2).item); }
            case 7: { return HashCompare.GenericComparisonWithComparerIntrinsic(comp, ((AnnotatedActualFinishImproperlyChanged)this).item, ((AnnotatedActualFinishImproperlyChanged)obj2).item); }
            case 8: { return HashCompare.GenericComparisonWithComparerIntrinsic(comp, ((AnnotatedForecastDurationChanged)this).item, ((AnnotatedForecastDurationChanged)obj2).item); }
            case 9: { return HashCompare.GenericComparisonWithComparerIntrinsic(comp, ((AnnotatedSuspendResumeChanged)this).item, ((AnnotatedSuspendResumeChanged)obj2).item); }
            case 10: { return HashCompare.GenericComparisonWithComparerIntrinsic(comp, ((AnnotatedActivityWbsNodeChanged)this).item, ((AnnotatedActivityWbsNodeChanged)obj2).item); }
            case 11: { return HashCompare.GenericComparisonWithComparerIntrinsic(comp, ((AnnotatedActivityNameChanged)this).item, ((AnnotatedActivityNameChanged)obj2).item); }
            case 12: { return HashCompare.GenericComparisonWithComparerIntrinsic(comp, ((AnnotatedActivityExternalEarlyStartChanged)this).item, ((AnnotatedActivityExternalEarlyStartChanged)obj2).item); }
            case 13: { return HashCompare.GenericComparisonWithComparerIntrinsic(comp, ((AnnotatedActivityExternalPredecessorModified)this).item, ((AnnotatedActivityExternalPredecessorModified)obj2).item); }
            case 14: { return HashCompare.GenericComparisonWithComparerIntrinsic(comp, ((AnnotatedLagChanged)this).item, ((AnnotatedLagChanged)obj2).item); }
            // Bare payloads for cases 15 to 18 receive comp directly through their own CompareTo
            // overload.
            case 15: { return ((AnnotatedWbsNodeAddedOrRemoved)this).item.CompareTo(((AnnotatedWbsNodeAddedOrRemoved)obj2).item, comp); }
            case 16: { return ((AnnotatedWbsNodeNameChanged)this).item.CompareTo(((AnnotatedWbsNodeNameChanged)obj2).item, comp); }
            case 17: { return ((AnnotatedStartToStartLagModeChanged)this).item.CompareTo(((AnnotatedStartToStartLagModeChanged)obj2).item, comp); }
            case 18: { return ((AnnotatedAreExternalRelationshipsActiveChanged)this).item.CompareTo(((AnnotatedAreExternalRelationshipsActiveChanged)obj2).item, comp); }
            // Default branch again stands for tag 19 and casts unchecked.
            default: { return ((AnnotatedProgressedSchedulingModeChanged)this).item.CompareTo(((AnnotatedProgressedSchedulingModeChanged)obj2).item, comp); }
            }
          } else { return x - (y); }
        } else { return +1; }
      } else { if (obj2 != null) { return -1; } else { return 0; } }
    }
    /// <summary>
    /// Structural hash: a fixed constant plus the payload hash under comp plus (tag &lt;&lt; 6) +
    /// (tag &gt;&gt; 2). For tag 5 the tag term is 320 + 1 = 321, so the result is the constant
    /// plus the payload hash plus 321. The tag term grows strictly with the tag, so equal payload
    /// hashes in different cases give different totals. Additions can wrap past the int range,
    /// which only changes the value, never equality.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
      // x holds the case number; each branch sets it to the same value as its label before using
      // it in the tag term.
      if (this != null) { var x = 0;
        switch (this.Tag) {
        // For tag 0 both shifts give 0, so the hash is only the constant plus the payload hash.
        case 0: { x = 0; return -1640531527 + HashCompare.GenericHashWithComparerIntrinsic(comp, ((AnnotatedStructureChanged)this).item) + ((x << 6) + (x >> 2)); }
        case 1: { x = 1; return -1640531527 + HashCompare.GenericHashWithComparerIntrinsic(comp, ((AnnotatedStructureInverted)this).item) + ((x << 6) + (x >> 2)); }
        case 2: { x = 2; return -1640531527 + HashCompare.GenericHashWithComparerIntrinsic(comp, ((AnnotatedCalendarEdited)this).item) + ((x << 6) + (x >> 2)); }
        case 3: { x = 3; return -1640531527 + HashCompare.GenericHashWithComparerIntrinsic(comp, ((AnnotatedCalendarReassigned)this).item) + ((x << 6) + (x >> 2)); }
        case 4: { x = 4; return -1640531527 + HashCompare.GenericHashWithComparerIntrinsic(comp, ((AnnotatedActivityTypeChanged)this).item) + ((x << 6) + (x >> 2)); }
        case 5: { x = 5; return -1640531527 + HashCompare.GenericHashWithComparerIntrinsic(comp, ((AnnotatedConstraintChanged)this).item) + ((x << 6) + (x >> 2)); }
        case 6: { x = 6; return -1640531527 + HashCompare.GenericHashWithComparerIntrinsic(comp, ((AnnotatedActualStartImproperlyChanged)this).item) + ((x << 6) + (x >> 2)); }
        case 7: { x = 7; return -1640531527 + HashCompare.GenericHashWithComparerIntrinsic(comp, ((AnnotatedActualFinishImproperlyChanged)this).item) + ((x << 6) + (x >> 2)); }
        // Tag 8 worked through: 8 << 6 is 512 and 8 >> 2 is 2, adding 514 to the constant and
        // payload hash.
        case 8: { x = 8; return -1640531527 + HashCompare.GenericHashWithComparerIntrinsic(comp, ((AnnotatedForecastDurationChanged)this).item) + ((x << 6) + (x >> 2)); }
        case 9: { x = 9; return -1640531527 + HashCompare.GenericHashWithComparerIntrinsic(comp, ((AnnotatedSuspendResumeChanged)this).item) + ((x << 6) + (x >> 2)); }
        case 10: { x = 10; return -1640531527 + HashCompare.GenericHashWithComparerIntrinsic(comp, ((AnnotatedActivityWbsNodeChanged)this).item) + ((x << 6) + (x >> 2)); }
        case 11: { x = 11; return -1640531527 + HashCompare.GenericHashWithComparerIntrinsic(comp, ((AnnotatedActivityNameChanged)this).item) + ((x << 6) + (x >> 2)); }
        case 12: { x = 12; return -1640531527 + HashCompare.GenericHashWithComparerIntrinsic(comp, ((AnnotatedActivityExternalEarlyStartChanged)this).item) + ((x << 6) + (x >> 2)); }
        case 13: { x = 13; return -1640531527 + HashCompare.GenericHashWithComparerIntrinsic(comp, ((AnnotatedActivityExternalPredecessorModified)this).item) + ((x << 6) + (x >> 2)); }
        case 14: { x = 14; return -1640531527 + HashCompare.GenericHashWithComparerIntrinsic(comp, ((AnnotatedLagChanged)this).item) + ((x << 6) + (x >> 2)); }
        // Cases 15 to 18 ask the bare payload for its own comparer-taking hash instead of using
        // the generic helper, matching how Equals treats these cases.
        case 15: { x = 15; return -1640531527 + ((AnnotatedWbsNodeAddedOrRemoved)this).item.GetHashCode(comp) + ((x << 6) + (x >> 2)); }
        case 16: { x = 16; return -1640531527 + ((AnnotatedWbsNodeNameChanged)this).item.GetHashCode(comp) + ((x << 6) + (x >> 2)); }
        case 17: { x = 17; return -1640531527 + ((AnnotatedStartToStartLagModeChanged)this).item.GetHashCode(comp) + ((x << 6) + (x >> 2)); }
        case 18: { x = 18; return -1640531527 + ((AnnotatedAreExternalRelationshipsActiveChanged)this).item.GetHashCode(comp) + ((x << 6) + (x >> 2)); }
        // Default branch hashes tag 19: 19 << 6 is 1216 and 19 >> 2 is 4, adding 1220.
        default: { x = 19; return -1640531527 + ((AnnotatedProgressedSchedulingModeChanged)this).item.GetHashCode(comp) + ((x << 6) + (x >> 2)); }
        }
      } else { return 0; }
    }
    /// <summary>
    /// Parameterless hash delegates to the structural overload with FSharp.Core's
    /// GenericEqualityComparer, so two values with equal payloads hash alike even when they are
    /// distinct objects. Sealed, so case classes cannot change hashing independently of Equals.
    /// </summary>
    public sealed override int GetHashCode() { return this.GetHashCode(GenericEqualityComparer); }
    /// <summary>
    /// Structural equality for IStructuralEquatable: false for a null argument or differing tags,
    /// otherwise payload equality under comp. Tags are checked first, so payloads of different
    /// cases are never compared with each other.
    /// </summary>
    public bool Equals(AnnotatedSyntheticEvent obj, IEqualityComparer comp) {
      if (this != null) {
        if (obj != null) {
          var x = this._tag;
          var y = obj._tag;
          if (x == y) {
            switch (this.Tag) {
            // Wrapped payloads for cases 0 to 14 are compared through FSharp.Core generic equality
            // using the supplied comparer.
            case 0: { return HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((AnnotatedStructureChanged)this).item, ((AnnotatedStructureChanged)obj).item); }
            case 1: { return HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((AnnotatedStructureInverted)this).item, ((AnnotatedStructureInverted)obj).item); }
            case 2: { return HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((AnnotatedCalendarEdited)this).item, ((AnnotatedCalendarEdited)obj).item); }
            case 3: { return HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((AnnotatedCalendarReassigned)this).item, ((AnnotatedCalendarReassigned)obj).item); }
            case 4: { return HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((AnnotatedActivityTypeChanged)this).item, ((AnnotatedActivityTypeChanged)obj).item); }
            case 5: { return HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((AnnotatedConstraintChanged)this).item, ((AnnotatedConstraintChanged)obj).item); }
            case 6: { return HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((AnnotatedActualStartImproperlyChanged)this).item, ((AnnotatedActualStartImproperlyChanged)obj).item); }
            case 7: { return HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((AnnotatedActualFinishImproperlyChanged)this).item, ((AnnotatedActualFinishImproperlyChanged)obj).item); }
            case 8: { return HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((AnnotatedForecastDurationChanged)this).item, ((AnnotatedForecastDurationChanged)obj).item); }
            case 9: { return HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((AnnotatedSuspendResumeChanged)this).item, ((AnnotatedSuspendResumeChanged)obj).item); }
            case 10: { return HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((AnnotatedActivityWbsNodeChanged)this).item, ((AnnotatedActivityWbsNodeChanged)obj).item); }
            case 11: { return HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((AnnotatedActivityNameChanged)this).item, ((AnnotatedActivityNameChanged)obj).item); }
            case 12: { return HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((AnnotatedActivityExternalEarlyStartChanged)this).item, ((AnnotatedActivityExternalEarlyStartChanged)obj).item); }
            case 13: { return HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((AnnotatedActivityExternalPredecessorModified)this).item, ((AnnotatedActivityExternalPredecessorModified)obj).item); }
            case 14: { return HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((AnnotatedLagChanged)this).item, ((AnnotatedLagChanged)obj).item); }
            // Bare payloads for cases 15 to 18 use their own comparer-taking Equals.
            case 15: { return ((AnnotatedWbsNodeAddedOrRemoved)this).item.Equals(((AnnotatedWbsNodeAddedOrRemoved)obj).item, comp); }
            case 16: { return ((AnnotatedWbsNodeNameChanged)this).item.Equals(((AnnotatedWbsNodeNameChanged)obj).item, comp); }
            case 17: { return ((AnnotatedStartToStartLagModeChanged)this).item.Equals(((AnnotatedStartToStartLagModeChanged)obj).item, comp); }
            case 18: { return ((AnnotatedAreExternalRelationshipsActiveChanged)this).item.Equals(((AnnotatedAreExternalRelationshipsActiveChanged)obj).item, comp); }
            // Default branch covers tag 19, with the same unchecked cast as the other switches.
            default: { return ((AnnotatedProgressedSchedulingModeChanged)this).item.Equals(((AnnotatedProgressedSchedulingModeChanged)obj).item, comp); }
            }
          } else { return false; }
        } else { return false; }
      } else { return obj == null; }
    }
    /// <summary>
    /// Type test instead of a cast: an object of any other type, or null, gives false rather than
    /// an exception.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) {
      return obj is AnnotatedSyntheticEvent _x1 ? Equals(_x1, comp) : false;
    }
    /// <summary>
    /// IEquatable equality without a comparer. Different tags or a null argument give false;
    /// same-tag payloads go through FSharp.Core generic equality in its equivalence-relation mode,
    /// the mode FSharp.Core uses for Equals, so a value always equals itself.
    /// </summary>
    public bool Equals(AnnotatedSyntheticEvent obj) {
      if (this != null) {
        if (obj != null) {
          var x = this._tag;
          var y = obj._tag;
          if (x == y) {
            switch (this.Tag) {
            // Wrapped payloads for cases 0 to 14 use the equivalence-relation generic equality
            // helper, which needs no comparer argument.
            case 0: { return HashCompare.GenericEqualityERIntrinsic(((AnnotatedStructureChanged)this).item, ((AnnotatedStructureChanged)obj).item); }
            case 1: { return HashCompare.GenericEqualityERIntrinsic(((AnnotatedStructureInverted)this).item, ((AnnotatedStructureInverted)obj).item); }
            case 2: { return HashCompare.GenericEqualityERIntrinsic(((AnnotatedCalendarEdited)this).item, ((AnnotatedCalendarEdited)obj).item); }
            case 3: { return HashCompare.GenericEqualityERIntrinsic(((AnnotatedCalendarReassigned)this).item, ((AnnotatedCalendarReassigned)obj).item); }
            case 4: { return HashCompare.GenericEqualityERIntrinsic(((AnnotatedActivityTypeChanged)this).item, ((AnnotatedActivityTypeChanged)obj).item); }
            case 5: { return HashCompare.GenericEqualityERIntrinsic(((AnnotatedConstraintChanged)this).item, ((AnnotatedConstraintChanged)obj).item); }
            case 6: { return HashCompare.GenericEqualityERIntrinsic(((AnnotatedActualStartImproperlyChanged)this).item, ((AnnotatedActualStartImproperlyChanged)obj).item); }
            case 7: { return HashCompare.GenericEqualityERIntrinsic(((AnnotatedActualFinishImproperlyChanged)this).item, ((AnnotatedActualFinishImproperlyChanged)obj).item); }
            case 8: { return HashCompare.GenericEqualityERIntrinsic(((AnnotatedForecastDurationChanged)this).item, ((AnnotatedForecastDurationChanged)obj).item); }
            case 9: { return HashCompare.GenericEqualityERIntrinsic(((AnnotatedSuspendResumeChanged)this).item, ((AnnotatedSuspendResumeChanged)obj).item); }
            case 10: { return HashCompare.GenericEqualityERIntrinsic(((AnnotatedActivityWbsNodeChanged)this).item, ((AnnotatedActivityWbsNodeChanged)obj).item); }
            case 11: { return HashCompare.GenericEqualityERIntrinsic(((AnnotatedActivityNameChanged)this).item, ((AnnotatedActivityNameChanged)obj).item); }
            case 12: { return HashCompare.GenericEqualityERIntrinsic(((AnnotatedActivityExternalEarlyStartChanged)this).item, ((AnnotatedActivityExternalEarlyStartChanged)obj).item); }
            case 13: { return HashCompare.GenericEqualityERIntrinsic(((AnnotatedActivityExternalPredecessorModified)this).item, ((AnnotatedActivityExternalPredecessorModified)obj).item); }
            case 14: { return HashCompare.GenericEqualityERIntrinsic(((AnnotatedLagChanged)this).item, ((AnnotatedLagChanged)obj).item); }
            // Cases 15 to 18 call the payload's parameterless Equals, so these cases depend on the
            // payload types' own equality definitions.
            case 15: { return ((AnnotatedWbsNodeAddedOrRemoved)this).item.Equals(((AnnotatedWbsNodeAddedOrRemoved)obj).item); }
            case 16: { return ((AnnotatedWbsNodeNameChanged)this).item.Equals(((AnnotatedWbsNodeNameChanged)obj).item); }
            case 17: { return ((AnnotatedStartToStartLagModeChanged)this).item.Equals(((AnnotatedStartToStartLagModeChanged)obj).item); }
            case 18: { return ((AnnotatedAreExternalRelationshipsActiveChanged)this).item.Equals(((AnnotatedAreExternalRelationshipsActiveChanged)obj).item); }
            // Default branch for tag 19, again relying on the tag-to-class mapping for its cast.
            default: { return ((AnnotatedProgressedSchedulingModeChanged)this).item.Equals(((AnnotatedProgressedSchedulingModeChanged)obj).item); }
            }
          } else { return false; }
        } else { return false; }
      } else { return obj == null; }
    }
    /// <summary>
    /// Object equality override: a type test routes any AnnotatedSyntheticEvent to the typed
    /// overload and returns false for everything else, including null. Sealed, together with
    /// GetHashCode, so the pair stays consistent across all case classes.
    /// </summary>
    public sealed override bool Equals(object obj) {
      return obj is AnnotatedSyntheticEvent _x1 ? Equals(_x1) : false;
    }
    /* Nested Types */
    [DebuggerTypeProxy(typeof(AnnotatedStructureChangedProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Serializable]
    [SpecialName]
    public class AnnotatedStructureChanged : AnnotatedSyntheticEvent {
      /// <summary>
      /// Payload of case 0, readonly and set only by the constructor. It is internal so the base
      /// class switches and the debugger proxy read it directly, while outside code reads it
      /// through Item.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly EventTriple<int, int, StructureChangedEvent> item;
      /// <summary>
      /// Internal constructor, reached through the base class New factory. It passes tag 0 to the
      /// base, the number every switch above expects for this class; the DynamicDependency keeps
      /// the base class members for the trimmer whenever this case survives.
      /// </summary>
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      internal AnnotatedStructureChanged(EventTriple<int, int, StructureChangedEvent> item) : base(0) {
        this.item = item;
      }
      /// <summary>
      /// CompilationMapping Field with case index 0 and field index 0 marks Item as the first and
      /// only field of union case 0 for FSharp.Core reflection and printing.
      /// </summary>
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public EventTriple<int, int, StructureChangedEvent> Item { [DebuggerNonUserCode] get { return this.item; } }
    }
    /// <summary>
    /// Case 1 class. DebuggerTypeProxy makes the debugger show an AnnotatedStructureInvertedProxy
    /// in place of this object, and DebuggerDisplay reuses the base class display text.
    /// </summary>
    [DebuggerTypeProxy(typeof(AnnotatedStructureInvertedProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Serializable]
    [SpecialName]
    public class AnnotatedStructureInverted : AnnotatedSyntheticEvent {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly EventTriple<int, int, StructureInvertedEvent> item;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      internal AnnotatedStructureInverted(EventTriple<int, int, StructureInvertedEvent> item) : base(1) {
        this.item = item;
      }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public EventTriple<int, int, StructureInvertedEvent> Item { [DebuggerNonUserCode] get { return this.item; } }
    }
    /// <summary>
    /// Case 2 class, the only case holding an EventPair payload rather than a triple.
    /// </summary>
    [DebuggerTypeProxy(typeof(AnnotatedCalendarEditedProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Serializable]
    [SpecialName]
    public class AnnotatedCalendarEdited : AnnotatedSyntheticEvent {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly EventPair<CalendarEditedEvent, int> item;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      internal AnnotatedCalendarEdited(EventPair<CalendarEditedEvent, int> item) : base(2) {
        this.item = item;
      }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public EventPair<CalendarEditedEvent, int> Item { [DebuggerNonUserCode] get { return this.item; } }
    }
    /// <summary>
    /// Case 3 class, holding an ActivityCalendarReassignedEvent in an EventTriple.
    /// </summary>
    [DebuggerTypeProxy(typeof(AnnotatedCalendarReassignedProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Serializable]
    [SpecialName]
    public class AnnotatedCalendarReassigned : AnnotatedSyntheticEvent {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly EventTriple<int, int, ActivityCalendarReassignedEvent> item;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      internal AnnotatedCalendarReassigned(EventTriple<int, int, ActivityCalendarReassignedEvent> item) : base(3) {
        this.item = item;
      }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
      [DebuggerNonUserCode]
      public EventTriple<int, int, ActivityCalendarReassignedEvent> Item { [DebuggerNonUserCode] get { return this.item; } }
    }
    /// <summary>
    /// Case 4 class, holding an ActivityTypeChangedEvent in an EventTriple.
    /// </summary>
    [DebuggerTypeProxy(typeof(AnnotatedActivityTypeChangedProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Serializable]
    [SpecialName]
    public class AnnotatedActivityTypeChanged : AnnotatedSyntheticEvent {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly EventTriple<int, int, ActivityTypeChangedEvent> item;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      internal AnnotatedActivityTypeChanged(EventTriple<int, int, ActivityTypeChangedEvent> item) : base(4) {
        this.item = item;
      }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 0)]
      [DebuggerNonUserCode]
      public EventTriple<int, int, ActivityTypeChangedEvent> Item { [DebuggerNonUserCode] get { return this.item; } }
    }
    /// <summary>
    /// Case 5 class, holding a ConstraintChangedEvent in an EventTriple.
    /// </summary>
    [DebuggerTypeProxy(typeof(AnnotatedConstraintChangedProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Serializable]
    [SpecialName]
    public class AnnotatedConstraintChanged : AnnotatedSyntheticEvent {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly EventTriple<int, int, ConstraintChangedEvent> item;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      internal AnnotatedConstraintChanged(EventTriple<int, int, ConstraintChangedEvent> item) : base(5) {
        this.item = item;
      }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5, 0)]
      [DebuggerNonUserCode]
      public EventTriple<int, int, ConstraintChangedEvent> Item { [DebuggerNonUserCode] get { return this.item; } }
    }
    /// <summary>
    /// Case 6 class, holding an ActualStartImproperlyChangedEvent in an EventTriple.
    /// </summary>
    [DebuggerTypeProxy(typeof(AnnotatedActualStartImproperlyChangedProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Serializable]
    [SpecialName]
    public class AnnotatedActualStartImproperlyChanged : AnnotatedSyntheticEvent {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly EventTriple<int, int, ActualStartImproperlyChangedEvent> item;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      internal AnnotatedActualStartImproperlyChanged(EventTriple<int, int, ActualStartImproperlyChangedEvent> item) : base(6) {
        this.item = item;
      }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 0)]
      [DebuggerNonUserCode]
      public EventTriple<int, int, ActualStartImproperlyChangedEvent> Item { [DebuggerNonUserCode] get { return this.item; } }
    }
    /// <summary>
    /// Case 7 class, holding an ActualFinishImproperlyChangedEvent in an EventTriple.
    /// </summary>
    [DebuggerTypeProxy(typeof(AnnotatedActualFinishImproperlyChangedProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Serializable]
    [SpecialName]
    public class AnnotatedActualFinishImproperlyChanged : AnnotatedSyntheticEvent {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly EventTriple<int, int, ActualFinishImproperlyChangedEvent> item;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      internal AnnotatedActualFinishImproperlyChanged(EventTriple<int, int, ActualFinishImproperlyChangedEvent> item) : base(7) {
        this.item = item;
      }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 7, 0)]
      [DebuggerNonUserCode]
      public EventTriple<int, int, ActualFinishImproperlyChangedEvent> Item { [DebuggerNonUserCode] get { return this.item; } }
    }
    /// <summary>
    /// Case 8 class, one of the two holding a SecondaryEventTriple.
    /// </summary>
    [DebuggerTypeProxy(typeof(AnnotatedForecastDurationChangedProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Serializable]
    [SpecialName]
    public class AnnotatedForecastDurationChanged : AnnotatedSyntheticEvent {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly SecondaryEventTriple<int, int, ForecastDurationChangedEvent> item;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      internal AnnotatedForecastDurationChanged(SecondaryEventTriple<int, int, ForecastDurationChangedEvent> item) : base(8) {
        this.item = item;
      }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 8, 0)]
      [DebuggerNonUserCode]
      public SecondaryEventTriple<int, int, ForecastDurationChangedEvent> Item { [DebuggerNonUserCode] get { return this.item; } }
    }
    /// <summary>
    /// Case 9 class, holding a SuspendResumeChangedEvent in an EventTriple.
    /// </summary>
    [DebuggerTypeProxy(typeof(AnnotatedSuspendResumeChangedProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Serializable]
    [SpecialName]
    public class AnnotatedSuspendResumeChanged : AnnotatedSyntheticEvent {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly EventTriple<int, int, SuspendResumeChangedEvent> item;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      internal AnnotatedSuspendResumeChanged(EventTriple<int, int, SuspendResumeChangedEvent> item) : base(9) {
        this.item = item;
      }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 9, 0)]
      [DebuggerNonUserCode]
      public EventTriple<int, int, SuspendResumeChangedEvent> Item { [DebuggerNonUserCode] get { return this.item; } }
    }
    /// <summary>
    /// Case 10 class, holding an ActivityWbsNodeChangedEvent in an EventTriple.
    /// </summary>
    [DebuggerTypeProxy(typeof(AnnotatedActivityWbsNodeChangedProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Serializable]
    [SpecialName]
    public class AnnotatedActivityWbsNodeChanged : AnnotatedSyntheticEvent {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly EventTriple<int, int, ActivityWbsNodeChangedEvent> item;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      internal AnnotatedActivityWbsNodeChanged(EventTriple<int, int, ActivityWbsNodeChangedEvent> item) : base(10) {
        this.item = item;
      }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 10, 0)]
      [DebuggerNonUserCode]
      public EventTriple<int, int, ActivityWbsNodeChangedEvent> Item { [DebuggerNonUserCode] get { return this.item; } }
    }
    /// <summary>
    /// Case 11 class, the second SecondaryEventTriple case.
    /// </summary>
    [DebuggerTypeProxy(typeof(AnnotatedActivityNameChangedProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Serializable]
    [SpecialName]
    public class AnnotatedActivityNameChanged : AnnotatedSyntheticEvent {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly SecondaryEventTriple<int, int, ActivityNameChangedEvent> item;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      internal AnnotatedActivityNameChanged(SecondaryEventTriple<int, int, ActivityNameChangedEvent> item) : base(11) {
        this.item = item;
      }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 11, 0)]
      [DebuggerNonUserCode]
      public SecondaryEventTriple<int, int, ActivityNameChangedEvent> Item { [DebuggerNonUserCode] get { return this.item; } }
    }
    /// <summary>
    /// Case 12 class, holding an ActivityExternalEarlyStartChangedEvent in an EventTriple.
    /// </summary>
    [DebuggerTypeProxy(typeof(AnnotatedActivityExternalEarlyStartChangedProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Serializable]
    [SpecialName]
    public class AnnotatedActivityExternalEarlyStartChanged : AnnotatedSyntheticEvent {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly EventTriple<int, int, ActivityExternalEarlyStartChangedEvent> item;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      internal AnnotatedActivityExternalEarlyStartChanged(EventTriple<int, int, ActivityExternalEarlyStartChangedEvent> item) : base(12) {
        this.item = item;
      }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 12, 0)]
      [DebuggerNonUserCode]
      public EventTriple<int, int, ActivityExternalEarlyStartChangedEvent> Item { [DebuggerNonUserCode] get { return this.item; } }
    }
    /// <summary>
    /// Case 13 class, holding an ActivityExternalPredecessorModifiedEvent in an EventTriple.
    /// </summary>
    [DebuggerTypeProxy(typeof(AnnotatedActivityExternalPredecessorModifiedProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Serializable]
    [SpecialName]
    public class AnnotatedActivityExternalPredecessorModified : AnnotatedSyntheticEvent {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly EventTriple<int, int, ActivityExternalPredecessorModifiedEvent> item;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      internal AnnotatedActivityExternalPredecessorModified(EventTriple<int, int, ActivityExternalPredecessorModifiedEvent> item) : base(13) {
        this.item = item;
      }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 13, 0)]
      [DebuggerNonUserCode]
      public EventTriple<int, int, ActivityExternalPredecessorModifiedEvent> Item { [DebuggerNonUserCode] get { return this.item; } }
    }
    /// <summary>
    /// Case 14 class, the last case with a wrapped payload.
    /// </summary>
    [DebuggerTypeProxy(typeof(AnnotatedLagChangedProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Serializable]
    [SpecialName]
    public class AnnotatedLagChanged : AnnotatedSyntheticEvent {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly EventTriple<int, int, LagChangedEvent> item;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      internal AnnotatedLagChanged(EventTriple<int, int, LagChangedEvent> item) : base(14) {
        this.item = item;
      }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 14, 0)]
      [DebuggerNonUserCode]
      public EventTriple<int, int, LagChangedEvent> Item { [DebuggerNonUserCode] get { return this.item; } }
    }
    /// <summary>
    /// Case 15 class, the first with a bare event payload; base class comparison, hashing and
    /// equality call this payload's own methods.
    /// </summary>
    [DebuggerTypeProxy(typeof(AnnotatedWbsNodeAddedOrRemovedProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Serializable]
    [SpecialName]
    public class AnnotatedWbsNodeAddedOrRemoved : AnnotatedSyntheticEvent {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly WbsNodeAddedOrRemovedEvent item;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      internal AnnotatedWbsNodeAddedOrRemoved(WbsNodeAddedOrRemovedEvent item) : base(15) {
        this.item = item;
      }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 15, 0)]
      [DebuggerNonUserCode]
      public WbsNodeAddedOrRemovedEvent Item { [DebuggerNonUserCode] get { return this.item; } }
    }
    /// <summary>
    /// Case 16 class, bare WbsNodeNameChangedEvent payload.
    /// </summary>
    [DebuggerTypeProxy(typeof(AnnotatedWbsNodeNameChangedProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Serializable]
    [SpecialName]
    public class AnnotatedWbsNodeNameChanged : AnnotatedSyntheticEvent {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly WbsNodeNameChangedEvent item;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      internal AnnotatedWbsNodeNameChanged(WbsNodeNameChangedEvent item) : base(16) {
        this.item = item;
      }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 16, 0)]
      [DebuggerNonUserCode]
      public WbsNodeNameChangedEvent Item { [DebuggerNonUserCode] get { return this.item; } }
    }
    /// <summary>
    /// Case 17 class, bare StartToStartLagModeChangedEvent payload.
    /// </summary>
    [DebuggerTypeProxy(typeof(AnnotatedStartToStartLagModeChangedProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Serializable]
    [SpecialName]
    public class AnnotatedStartToStartLagModeChanged : AnnotatedSyntheticEvent {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly StartToStartLagModeChangedEvent item;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      internal AnnotatedStartToStartLagModeChanged(StartToStartLagModeChangedEvent item) : base(17) {
        this.item = item;
      }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 17, 0)]
      [DebuggerNonUserCode]
      public StartToStartLagModeChangedEvent Item { [DebuggerNonUserCode] get { return this.item; } }
    }
    /// <summary>
    /// Case 18 class, bare AreExternalRelationshipsActiveChangedEvent payload.
    /// </summary>
    [DebuggerTypeProxy(typeof(AnnotatedAreExternalRelationshipsActiveChangedProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Serializable]
    [SpecialName]
    public class AnnotatedAreExternalRelationshipsActiveChanged : AnnotatedSyntheticEvent {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly AreExternalRelationshipsActiveChangedEvent item;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      internal AnnotatedAreExternalRelationshipsActiveChanged(AreExternalRelationshipsActiveChangedEvent item) : base(18) {
        this.item = item;
      }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 18, 0)]
      [DebuggerNonUserCode]
      public AreExternalRelationshipsActiveChangedEvent Item { [DebuggerNonUserCode] get { return this.item; } }
    }
    /// <summary>
    /// Case 19 class, the one the base class switches reach through their default branches.
    /// </summary>
    [DebuggerTypeProxy(typeof(AnnotatedProgressedSchedulingModeChangedProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Serializable]
    [SpecialName]
    public class AnnotatedProgressedSchedulingModeChanged : AnnotatedSyntheticEvent {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly ProgressedSchedulingModeChangedEvent item;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      internal AnnotatedProgressedSchedulingModeChanged(ProgressedSchedulingModeChangedEvent item) : base(19) {
        this.item = item;
      }
      /// <summary>
      /// Field mapping for case 19, field 0, matching the UnionCase index on
      /// NewAnnotatedProgressedSchedulingModeChanged.
      /// </summary>
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 19, 0)]
      [DebuggerNonUserCode]
      public ProgressedSchedulingModeChangedEvent Item { [DebuggerNonUserCode] get { return this.item; } }
    }
    // Nested Types
    [SpecialName]
    internal class AnnotatedStructureChangedProxy {
      /// <summary>
      /// Case object being displayed, set once by the constructor. Hidden itself, so the debugger
      /// shows only the Item property below.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AnnotatedStructureChanged _obj;
      /// <summary>
      /// The debugger builds this proxy with the case object it is about to show, using a public
      /// constructor that takes that one argument; no null check is made.
      /// </summary>
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      public AnnotatedStructureChangedProxy(AnnotatedStructureChanged obj) { this._obj = obj; }
      /// <summary>
      /// Reads the wrapped case's internal field directly, so the debugger view lists just the
      /// payload under the name Item; the mapping indices match those on the case class property.
      /// </summary>
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public EventTriple<int, int, StructureChangedEvent> Item { [DebuggerNonUserCode] get { return this._obj.item; } }
    }
    /// <summary>
    /// Debugger proxy for case 1; same shape as the case 0 proxy, exposing only the
    /// StructureInvertedEvent triple.
    /// </summary>
    [SpecialName]
    internal class AnnotatedStructureInvertedProxy {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AnnotatedStructureInverted _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      public AnnotatedStructureInvertedProxy(AnnotatedStructureInverted obj) { this._obj = obj; }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public EventTriple<int, int, StructureInvertedEvent> Item { [DebuggerNonUserCode] get { return this._obj.item; } }
    }
    [SpecialName]
    internal class AnnotatedCalendarEditedProxy {
      /// <summary>
      /// Case 2 object shown by this proxy; its Item returns the EventPair.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AnnotatedCalendarEdited _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      public AnnotatedCalendarEditedProxy(AnnotatedCalendarEdited obj) { this._obj = obj; }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public EventPair<CalendarEditedEvent, int> Item { [DebuggerNonUserCode] get { return this._obj.item; } }
    }
    [SpecialName]
    internal class AnnotatedCalendarReassignedProxy {
      /// <summary>
      /// Case 3 object shown by this proxy.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AnnotatedCalendarReassigned _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      public AnnotatedCalendarReassignedProxy(AnnotatedCalendarReassigned obj) { this._obj = obj; }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
      [DebuggerNonUserCode]
      public EventTriple<int, int, ActivityCalendarReassignedEvent> Item { [DebuggerNonUserCode] get { return this._obj.item; } }
    }
    [SpecialName]
    internal class AnnotatedActivityTypeChangedProxy {
      /// <summary>
      /// Case 4 object shown by this proxy.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AnnotatedActivityTypeChanged _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      public AnnotatedActivityTypeChangedProxy(AnnotatedActivityTypeChanged obj) { this._obj = obj; }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 0)]
      [DebuggerNonUserCode]
      public EventTriple<int, int, ActivityTypeChangedEvent> Item { [DebuggerNonUserCode] get { return this._obj.item; } }
    }
    [SpecialName]
    internal class AnnotatedConstraintChangedProxy {
      /// <summary>
      /// Case 5 object shown by this proxy.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AnnotatedConstraintChanged _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      public AnnotatedConstraintChangedProxy(AnnotatedConstraintChanged obj) { this._obj = obj; }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5, 0)]
      [DebuggerNonUserCode]
      public EventTriple<int, int, ConstraintChangedEvent> Item { [DebuggerNonUserCode] get { return this._obj.item; } }
    }
    [SpecialName]
    internal class AnnotatedActualStartImproperlyChangedProxy {
      /// <summary>
      /// Case 6 object shown by this proxy.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AnnotatedActualStartImproperlyChanged _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      public AnnotatedActualStartImproperlyChangedProxy(AnnotatedActualStartImproperlyChanged obj) { this._obj = obj; }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 0)]
      [DebuggerNonUserCode]
      public EventTriple<int, int, ActualStartImproperlyChangedEvent> Item { [DebuggerNonUserCode] get { return this._obj.item; } }
    }
    [SpecialName]
    internal class AnnotatedActualFinishImproperlyChangedProxy {
      /// <summary>
      /// Case 7 object shown by this proxy.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AnnotatedActualFinishImproperlyChanged _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      public AnnotatedActualFinishImproperlyChangedProxy(AnnotatedActualFinishImproperlyChanged obj) { this._obj = obj; }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 7, 0)]
      [DebuggerNonUserCode]
      public EventTriple<int, int, ActualFinishImproperlyChangedEvent> Item { [DebuggerNonUserCode] get { return this._obj.item; } }
    }
    /// <summary>
    /// Proxy for case 8; its Item surfaces the SecondaryEventTriple unchanged.
    /// </summary>
    [SpecialName]
    internal class AnnotatedForecastDurationChangedProxy {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AnnotatedForecastDurationChanged _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      public AnnotatedForecastDurationChangedProxy(AnnotatedForecastDurationChanged obj) { this._obj = obj; }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 8, 0)]
      [DebuggerNonUserCode]
      public SecondaryEventTriple<int, int, ForecastDurationChangedEvent> Item { [DebuggerNonUserCode] get { return this._obj.item; } }
    }
    [SpecialName]
    internal class AnnotatedSuspendResumeChangedProxy {
      /// <summary>
      /// Case 9 object shown by this proxy.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AnnotatedSuspendResumeChanged _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      public AnnotatedSuspendResumeChangedProxy(AnnotatedSuspendResumeChanged obj) { this._obj = obj; }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 9, 0)]
      [DebuggerNonUserCode]
      public EventTriple<int, int, SuspendResumeChangedEvent> Item { [DebuggerNonUserCode] get { return this._obj.item; } }
    }
    [SpecialName]
    internal class AnnotatedActivityWbsNodeChangedProxy {
      /// <summary>
      /// Case 10 object shown by this proxy.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AnnotatedActivityWbsNodeChanged _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      public AnnotatedActivityWbsNodeChangedProxy(AnnotatedActivityWbsNodeChanged obj) { this._obj = obj; }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 10, 0)]
      [DebuggerNonUserCode]
      public EventTriple<int, int, ActivityWbsNodeChangedEvent> Item { [DebuggerNonUserCode] get { return this._obj.item; } }
    }
    /// <summary>
    /// Proxy for case 11, the other SecondaryEventTriple case.
    /// </summary>
    [SpecialName]
    internal class AnnotatedActivityNameChangedProxy {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AnnotatedActivityNameChanged _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      public AnnotatedActivityNameChangedProxy(AnnotatedActivityNameChanged obj) { this._obj = obj; }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 11, 0)]
      [DebuggerNonUserCode]
      public SecondaryEventTriple<int, int, ActivityNameChangedEvent> Item { [DebuggerNonUserCode] get { return this._obj.item; } }
    }
    [SpecialName]
    internal class AnnotatedActivityExternalEarlyStartChangedProxy {
      /// <summary>
      /// Case 12 object shown by this proxy.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AnnotatedActivityExternalEarlyStartChanged _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      public AnnotatedActivityExternalEarlyStartChangedProxy(AnnotatedActivityExternalEarlyStartChanged obj) { this._obj = obj; }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 12, 0)]
      [DebuggerNonUserCode]
      public EventTriple<int, int, ActivityExternalEarlyStartChangedEvent> Item { [DebuggerNonUserCode] get { return this._obj.item; } }
    }
    [SpecialName]
    internal class AnnotatedActivityExternalPredecessorModifiedProxy {
      /// <summary>
      /// Case 13 object shown by this proxy.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AnnotatedActivityExternalPredecessorModified _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      public AnnotatedActivityExternalPredecessorModifiedProxy(AnnotatedActivityExternalPredecessorModified obj) { this._obj = obj; }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 13, 0)]
      [DebuggerNonUserCode]
      public EventTriple<int, int, ActivityExternalPredecessorModifiedEvent> Item { [DebuggerNonUserCode] get { return this._obj.item; } }
    }
    [SpecialName]
    internal class AnnotatedLagChangedProxy {
      /// <summary>
      /// Case 14 object shown by this proxy.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AnnotatedLagChanged _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      public AnnotatedLagChangedProxy(AnnotatedLagChanged obj) { this._obj = obj; }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 14, 0)]
      [DebuggerNonUserCode]
      public EventTriple<int, int, LagChangedEvent> Item { [DebuggerNonUserCode] get { return this._obj.item; } }
    }
    /// <summary>
    /// Proxy for case 15; from here the proxies expose bare event payloads.
    /// </summary>
    [SpecialName]
    internal class AnnotatedWbsNodeAddedOrRemovedProxy {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AnnotatedWbsNodeAddedOrRemoved _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      public AnnotatedWbsNodeAddedOrRemovedProxy(AnnotatedWbsNodeAddedOrRemoved obj) { this._obj = obj; }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 15, 0)]
      [DebuggerNonUserCode]
      public WbsNodeAddedOrRemovedEvent Item { [DebuggerNonUserCode] get { return this._obj.item; } }
    }
    [SpecialName]
    internal class AnnotatedWbsNodeNameChangedProxy {
      /// <summary>
      /// Case 16 object shown by this proxy.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AnnotatedWbsNodeNameChanged _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      public AnnotatedWbsNodeNameChangedProxy(AnnotatedWbsNodeNameChanged obj) { this._obj = obj; }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 16, 0)]
      [DebuggerNonUserCode]
      public WbsNodeNameChangedEvent Item { [DebuggerNonUserCode] get { return this._obj.item; } }
    }
    [SpecialName]
    internal class AnnotatedStartToStartLagModeChangedProxy {
      /// <summary>
      /// Case 17 object shown by this proxy.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AnnotatedStartToStartLagModeChanged _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      public AnnotatedStartToStartLagModeChangedProxy(AnnotatedStartToStartLagModeChanged obj) { this._obj = obj; }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 17, 0)]
      [DebuggerNonUserCode]
      public StartToStartLagModeChangedEvent Item { [DebuggerNonUserCode] get { return this._obj.item; } }
    }
    [SpecialName]
    internal class AnnotatedAreExternalRelationshipsActiveChangedProxy {
      /// <summary>
      /// Case 18 object shown by this proxy.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AnnotatedAreExternalRelationshipsActiveChanged _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      public AnnotatedAreExternalRelationshipsActiveChangedProxy(AnnotatedAreExternalRelationshipsActiveChanged obj) { this._obj = obj; }
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 18, 0)]
      [DebuggerNonUserCode]
      public AreExternalRelationshipsActiveChangedEvent Item { [DebuggerNonUserCode] get { return this._obj.item; } }
    }
    /// <summary>
    /// Proxy for case 19, the last of the twenty debugger proxies, one per case class.
    /// </summary>
    [SpecialName]
    internal class AnnotatedProgressedSchedulingModeChangedProxy {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AnnotatedProgressedSchedulingModeChanged _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotatedSyntheticEvent))]
      [DebuggerNonUserCode]
      public AnnotatedProgressedSchedulingModeChangedProxy(AnnotatedProgressedSchedulingModeChanged obj) { this._obj = obj; }
      /// <summary>
      /// Case index 19 and field index 0, the same pair as on the case class Item, so both views
      /// name the payload alike.
      /// </summary>
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 19, 0)]
      [DebuggerNonUserCode]
      public ProgressedSchedulingModeChangedEvent Item { [DebuggerNonUserCode] get { return this._obj.item; } }
    }
  }
}
