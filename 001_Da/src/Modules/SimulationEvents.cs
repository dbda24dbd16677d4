/*
 * Defines the equality members and the eight cases of SimulationEventDetail, a closed set of event
 * payloads in which each case class holds one value: arrays of start jumps, finish jumps, activity
 * intervals or duration adjustments, or a single recovery, revision batch, forward-pass mode or
 * irregular-actuals value. Each case constructor passes a fixed case number from 0 to 7 to the
 * base constructor, and the Equals overloads use that number to confirm two instances are the same
 * case before casting both and comparing their payloads. The object-taking overloads drop anything
 * that is not a SimulationEventDetail and forward to the typed overloads. One pair of overloads
 * threads an IEqualityComparer through for structural comparison, and the other pair uses default
 * equality. The nested proxy classes wrap a case instance for the debugger's view.
 */
using Microsoft.FSharp.Core;
using Drarotro.Scheduling;
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Da
{
  public static partial class Simulation
  {
    public abstract partial class SimulationEventDetail : IEquatable<SimulationEventDetail>, IStructuralEquatable, IComparable<SimulationEventDetail>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Structural equality with a caller-supplied comparer, as used through IStructuralEquatable.
      /// Two instances are equal only when their _tag values match and their payloads are equal
      /// under comp. A null obj gives false, and instances of different cases give false without
      /// their payloads being read. For example, a StartJumps and a FinishJumps are never equal,
      /// even if both wrap empty arrays.
      /// </summary>
      public bool Equals(SimulationEventDetail obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          if (obj != null)
          {
            // Both tags are read before any cast, so a mismatch returns false early and the casts
            // below run only when both objects report the same case.
            int num = _tag;
            int num2 = obj._tag;
            if (num == num2)
            {
              // A tag outside 0 to 7 matches no branch and falls through to the return false after
              // the switch.
              switch (Tag)
              {
                case 0:
                  {
                    StartJumps startJumps = (StartJumps)this;
                    StartJumps obj4 = (StartJumps)obj;
                    // Array payloads go through the F# generic equality helper with comp passed
                    // down, which compares arrays element by element. Two distinct arrays with
                    // equal elements in the same order are equal, and arrays of different lengths
                    // are not.
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<StartJump[]>(comp, startJumps.item, obj4.item);
                  }
                case 1:
                  {
                    FinishJumps finishJumps = (FinishJumps)this;
                    FinishJumps obj5 = (FinishJumps)obj;
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FinishJump[]>(comp, finishJumps.item, obj5.item);
                  }
                case 2:
                  {
                    Recovery recovery = (Recovery)this;
                    Recovery obj6 = (Recovery)obj;
                    // Non-array payloads are compared by their own comparer-taking Equals, so
                    // RecoveryDetails decides what counts as equal here.
                    RecoveryDetails item = recovery.item;
                    RecoveryDetails item2 = obj6.item;
                    return item.Equals(item2, comp);
                  }
                case 3:
                  {
                    Interval interval = (Interval)this;
                    Interval obj3 = (Interval)obj;
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ActivityInterval[]>(comp, interval.item, obj3.item);
                  }
                case 4:
                  {
                    Revision revision = (Revision)this;
                    Revision obj2 = (Revision)obj;
                    ScheduleRevisionBatch item3 = revision.item;
                    ScheduleRevisionBatch item4 = obj2.item;
                    return item3.Equals(item4, comp);
                  }
                case 5:
                  {
                    ForwardPassModeChangedTo forwardPassModeChangedTo = (ForwardPassModeChangedTo)this;
                    ForwardPassModeChangedTo forwardPassModeChangedTo2 = (ForwardPassModeChangedTo)obj;
                    ForwardPassMode item5 = forwardPassModeChangedTo.item;
                    // The other payload is passed as object, so the comparer-taking Equals(object,
                    // IEqualityComparer) overload of ForwardPassMode is the one used.
                    return item5.Equals((object)forwardPassModeChangedTo2.item, comp);
                  }
                case 6:
                  {
                    IrregularActuals irregularActuals = (IrregularActuals)this;
                    IrregularActuals obj7 = (IrregularActuals)obj;
                    // The payload type shares its name with this nested case class, so Simulation.
                    // is spelled out to mean the wrapped type.
                    Simulation.IrregularActuals item6 = irregularActuals.item;
                    Simulation.IrregularActuals item7 = obj7.item;
                    return item6.Equals(item7, comp);
                  }
                case 7:
                  {
                    DurationAdjustments durationAdjustments = (DurationAdjustments)this;
                    DurationAdjustments durationAdjustments2 = (DurationAdjustments)obj;
                    // Duration adjustment arrays are compared element by element under comp, as
                    // the other array cases are.
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DurationAdjustment[]>(comp, durationAdjustments.item, durationAdjustments2.item);
                  }
              }
            }
            // Reached when the tags differ, or when they match but no case branch applies.
            return false;
          }
          // An existing instance is never equal to a null argument.
          return false;
        }
        return !(obj != null);
      }

      /// <summary>
      /// Untyped entry point for structural comparison. Anything that is not a
      /// SimulationEventDetail, including null, yields false instead of throwing, and everything
      /// else is handed to the typed overload above.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        SimulationEventDetail simulationEventDetail = obj as SimulationEventDetail;
        if (simulationEventDetail != null)
        {
          return Equals(simulationEventDetail, comp);
        }
        return false;
      }

      /// <summary>
      /// Uses the same tag check and per-case dispatch as the comparer overload, but without a
      /// comparer. Array payloads use the F# ER equality helper, and other payloads use their own
      /// Equals. When adding a case, keep both overloads in step, or the same pair of events could
      /// compare differently depending on which overload a caller reaches.
      /// </summary>
      public bool Equals(SimulationEventDetail obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            // As in the comparer overload, tags are compared first so the casts below run only for
            // instances of the same case.
            int num = _tag;
            int num2 = obj._tag;
            if (num == num2)
            {
              switch (Tag)
              {
                case 0:
                  {
                    StartJumps startJumps = (StartJumps)this;
                    StartJumps obj6 = (StartJumps)obj;
                    // Arrays compare element by element through the generic helper, not by
                    // reference, so two events built from separate but equal arrays are equal.
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<StartJump[]>(startJumps.item, obj6.item);
                  }
                case 1:
                  {
                    FinishJumps finishJumps = (FinishJumps)this;
                    FinishJumps obj7 = (FinishJumps)obj;
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FinishJump[]>(finishJumps.item, obj7.item);
                  }
                case 2:
                  {
                    Recovery recovery = (Recovery)this;
                    Recovery obj8 = (Recovery)obj;
                    RecoveryDetails item = recovery.item;
                    // RecoveryDetails payloads are compared by that type's own Equals with no
                    // comparer.
                    return item.Equals(obj8.item);
                  }
                case 3:
                  {
                    Interval interval = (Interval)this;
                    Interval obj5 = (Interval)obj;
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<ActivityInterval[]>(interval.item, obj5.item);
                  }
                case 4:
                  {
                    Revision revision = (Revision)this;
                    Revision obj4 = (Revision)obj;
                    return revision.item.Equals(obj4.item);
                  }
                case 5:
                  {
                    ForwardPassModeChangedTo forwardPassModeChangedTo = (ForwardPassModeChangedTo)this;
                    ForwardPassModeChangedTo forwardPassModeChangedTo2 = (ForwardPassModeChangedTo)obj;
                    // Equality of the mode payload is decided by ForwardPassMode's Equals
                    // overload.
                    return forwardPassModeChangedTo.item.Equals(forwardPassModeChangedTo2.item);
                  }
                case 6:
                  {
                    IrregularActuals irregularActuals = (IrregularActuals)this;
                    IrregularActuals obj2 = (IrregularActuals)obj;
                    return irregularActuals.item.Equals(obj2.item);
                  }
                case 7:
                  {
                    DurationAdjustments durationAdjustments = (DurationAdjustments)this;
                    DurationAdjustments durationAdjustments2 = (DurationAdjustments)obj;
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<DurationAdjustment[]>(durationAdjustments.item, durationAdjustments2.item);
                  }
              }
            }
            // Reached when the tags differ, or when a tag matches no case branch.
            return false;
          }
          return false;
        }
        return !(obj != null);
      }

      /// <summary>
      /// Overrides object.Equals and is sealed, so case classes cannot replace it. A null argument
      /// or a non-SimulationEventDetail returns false; otherwise the typed Equals above decides.
      /// </summary>
      public override sealed bool Equals(object obj)
      {
        SimulationEventDetail simulationEventDetail = obj as SimulationEventDetail;
        if (simulationEventDetail != null)
        {
          return Equals(simulationEventDetail);
        }
        return false;
      }

      /// <summary>
      /// Case 0 wraps an array of StartJump values. The debugger shows it through
      /// StartJumpsDebugTypeProxy and the __DebugDisplay text.
      /// </summary>
      [Serializable]
      [DebuggerTypeProxy(typeof(StartJumpsDebugTypeProxy))]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [SpecialName]
      public class StartJumps : SimulationEventDetail
      {
        /// <summary>
        /// Hidden from the debugger's variable view so the payload appears once, through Item or
        /// the proxy.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal readonly StartJump[] item;

        /// <summary>
        /// Marks Item as field 0 of case 0 for F# reflection. It returns the stored array itself,
        /// so a caller that changes its elements changes this event's contents and its equality
        /// results.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        
        [DebuggerNonUserCode]
        public StartJump[] Item
        {
          [DebuggerNonUserCode]
          get
          {
            return item;
          }
        }

        /// <summary>
        /// DynamicDependency keeps SimulationEventDetail's fields and properties from being trimmed
        /// away while this constructor is kept. The constructor is internal, so instances are
        /// created only inside this assembly. It passes 0, the case number Equals matches for
        /// StartJumps.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SimulationEventDetail))]
        [DebuggerNonUserCode]
        internal StartJumps(StartJump[] item) : base(0)
        {
          // The array reference is stored as given, not copied.
          this.item = item;
        }
      }

      /// <summary>
      /// Case 1 wraps an array of FinishJump values and is laid out like StartJumps.
      /// </summary>
      [Serializable]
      [DebuggerTypeProxy(typeof(FinishJumpsDebugTypeProxy))]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [SpecialName]
      public class FinishJumps : SimulationEventDetail
      {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal readonly FinishJump[] item;

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        
        [DebuggerNonUserCode]
        public FinishJump[] Item
        {
          [DebuggerNonUserCode]
          get
          {
            return item;
          }
        }

        /// <summary>
        /// Passes 1 to the base constructor, matching case 1 in both Equals overloads. The array is
        /// kept by reference.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SimulationEventDetail))]
        [DebuggerNonUserCode]
        internal FinishJumps(FinishJump[] item) : base(1)
        {
          this.item = item;
        }
      }

      /// <summary>
      /// Case 2 wraps a single RecoveryDetails value, which Equals compares through that type's own
      /// Equals overloads.
      /// </summary>
      [Serializable]
      [DebuggerTypeProxy(typeof(RecoveryDebugTypeProxy))]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [SpecialName]
      public class Recovery : SimulationEventDetail
      {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal readonly RecoveryDetails item;

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        
        [DebuggerNonUserCode]
        public RecoveryDetails Item
        {
          [DebuggerNonUserCode]
          get
          {
            return item;
          }
        }

        /// <summary>
        /// Passes 2 to the base constructor and stores the value as given.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SimulationEventDetail))]
        [DebuggerNonUserCode]
        internal Recovery(RecoveryDetails item) : base(2)
        {
          this.item = item;
        }
      }

      /// <summary>
      /// Case 3 wraps an array of ActivityInterval values, compared element by element in Equals.
      /// </summary>
      [Serializable]
      [DebuggerTypeProxy(typeof(IntervalDebugTypeProxy))]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [SpecialName]
      public class Interval : SimulationEventDetail
      {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal readonly ActivityInterval[] item;

        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        
        [DebuggerNonUserCode]
        public ActivityInterval[] Item
        {
          [DebuggerNonUserCode]
          get
          {
            return item;
          }
        }

        /// <summary>
        /// Passes 3 to the base constructor. The array is stored by reference, so later changes to
        /// it are visible through Item.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SimulationEventDetail))]
        [DebuggerNonUserCode]
        internal Interval(ActivityInterval[] item) : base(3)
        {
          this.item = item;
        }
      }

      /// <summary>
      /// Case 4 wraps a single ScheduleRevisionBatch, compared through that type's Equals
      /// overloads.
      /// </summary>
      [Serializable]
      [DebuggerTypeProxy(typeof(RevisionDebugTypeProxy))]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [SpecialName]
      public class Revision : SimulationEventDetail
      {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal readonly ScheduleRevisionBatch item;

        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        
        [DebuggerNonUserCode]
        public ScheduleRevisionBatch Item
        {
          [DebuggerNonUserCode]
          get
          {
            return item;
          }
        }

        /// <summary>
        /// Passes 4 to the base constructor, matching case 4 in both Equals overloads.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SimulationEventDetail))]
        [DebuggerNonUserCode]
        internal Revision(ScheduleRevisionBatch item) : base(4)
        {
          this.item = item;
        }
      }

      /// <summary>
      /// Case 5 wraps a single ForwardPassMode value.
      /// </summary>
      [Serializable]
      [DebuggerTypeProxy(typeof(ForwardPassModeChangedToDebugTypeProxy))]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [SpecialName]
      public class ForwardPassModeChangedTo : SimulationEventDetail
      {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal readonly ForwardPassMode item;

        [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
        
        [DebuggerNonUserCode]
        public ForwardPassMode Item
        {
          [DebuggerNonUserCode]
          get
          {
            return item;
          }
        }

        /// <summary>
        /// Passes 5 to the base constructor, matching case 5 in Equals.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SimulationEventDetail))]
        [DebuggerNonUserCode]
        internal ForwardPassModeChangedTo(ForwardPassMode item) : base(5)
        {
          this.item = item;
        }
      }

      /// <summary>
      /// Case 6 has the same simple name as the Simulation.IrregularActuals type it wraps. Inside
      /// this class the field and property therefore spell out Simulation. to mean the payload
      /// type, not this case class.
      /// </summary>
      [Serializable]
      [DebuggerTypeProxy(typeof(IrregularActualsDebugTypeProxy))]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [SpecialName]
      public class IrregularActuals : SimulationEventDetail
      {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal readonly Simulation.IrregularActuals item;

        [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
        
        [DebuggerNonUserCode]
        public Simulation.IrregularActuals Item
        {
          [DebuggerNonUserCode]
          get
          {
            return item;
          }
        }

        /// <summary>
        /// Passes 6 to the base constructor. The parameter is the payload type, so this does not
        /// recurse into the case class.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SimulationEventDetail))]
        [DebuggerNonUserCode]
        internal IrregularActuals(Simulation.IrregularActuals item) : base(6)
        {
          this.item = item;
        }
      }

      /// <summary>
      /// Case 7 wraps an array of DurationAdjustment values.
      /// </summary>
      [Serializable]
      [DebuggerTypeProxy(typeof(DurationAdjustmentsDebugTypeProxy))]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [SpecialName]
      public class DurationAdjustments : SimulationEventDetail
      {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal readonly DurationAdjustment[] item;

        [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
        
        [DebuggerNonUserCode]
        public DurationAdjustment[] Item
        {
          [DebuggerNonUserCode]
          get
          {
            return item;
          }
        }

        /// <summary>
        /// Passes 7, the highest case number handled by the Equals switches. Any new case needs a
        /// new number and a branch in both typed Equals overloads.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SimulationEventDetail))]
        [DebuggerNonUserCode]
        internal DurationAdjustments(DurationAdjustment[] item) : base(7)
        {
          this.item = item;
        }
      }

      /// <summary>
      /// Debugger view for StartJumps. The debugger creates it from the instance on display and
      /// lists Item, which reads the case's internal field directly.
      /// </summary>
      [SpecialName]
      internal class StartJumpsDebugTypeProxy
      {
        /// <summary>
        /// Hidden so the debugger lists the payload rather than the wrapped case object.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal StartJumps _obj;

        /// <summary>
        /// Marked as field 0 of case 0, mirroring the Item property on StartJumps.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        
        [DebuggerNonUserCode]
        public StartJump[] Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SimulationEventDetail))]
        [DebuggerNonUserCode]
        public StartJumpsDebugTypeProxy(StartJumps obj)
        {
          _obj = obj;
        }
      }

      /// <summary>
      /// Debugger view for FinishJumps, exposing its array through Item.
      /// </summary>
      [SpecialName]
      internal class FinishJumpsDebugTypeProxy
      {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal FinishJumps _obj;

        /// <summary>
        /// Marked as field 0 of case 1, mirroring FinishJumps.Item.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        
        [DebuggerNonUserCode]
        public FinishJump[] Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SimulationEventDetail))]
        [DebuggerNonUserCode]
        public FinishJumpsDebugTypeProxy(FinishJumps obj)
        {
          _obj = obj;
        }
      }

      /// <summary>
      /// Debugger view for Recovery, exposing its RecoveryDetails through Item.
      /// </summary>
      [SpecialName]
      internal class RecoveryDebugTypeProxy
      {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal Recovery _obj;

        /// <summary>
        /// Marked as field 0 of case 2, mirroring Recovery.Item.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        
        [DebuggerNonUserCode]
        public RecoveryDetails Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SimulationEventDetail))]
        [DebuggerNonUserCode]
        public RecoveryDebugTypeProxy(Recovery obj)
        {
          _obj = obj;
        }
      }

      /// <summary>
      /// Debugger view for Interval, exposing its ActivityInterval array through Item.
      /// </summary>
      [SpecialName]
      internal class IntervalDebugTypeProxy
      {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal Interval _obj;

        /// <summary>
        /// Marked as field 0 of case 3, mirroring Interval.Item.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        
        [DebuggerNonUserCode]
        public ActivityInterval[] Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SimulationEventDetail))]
        [DebuggerNonUserCode]
        public IntervalDebugTypeProxy(Interval obj)
        {
          _obj = obj;
        }
      }

      /// <summary>
      /// Debugger view for Revision, exposing its ScheduleRevisionBatch through Item.
      /// </summary>
      [SpecialName]
      internal class RevisionDebugTypeProxy
      {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal Revision _obj;

        /// <summary>
        /// Marked as field 0 of case 4, mirroring Revision.Item.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        
        [DebuggerNonUserCode]
        public ScheduleRevisionBatch Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SimulationEventDetail))]
        [DebuggerNonUserCode]
        public RevisionDebugTypeProxy(Revision obj)
        {
          _obj = obj;
        }
      }

      /// <summary>
      /// Debugger view for ForwardPassModeChangedTo, exposing its mode through Item.
      /// </summary>
      [SpecialName]
      internal class ForwardPassModeChangedToDebugTypeProxy
      {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal ForwardPassModeChangedTo _obj;

        /// <summary>
        /// Marked as field 0 of case 5, mirroring ForwardPassModeChangedTo.Item.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
        
        [DebuggerNonUserCode]
        public ForwardPassMode Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SimulationEventDetail))]
        [DebuggerNonUserCode]
        public ForwardPassModeChangedToDebugTypeProxy(ForwardPassModeChangedTo obj)
        {
          _obj = obj;
        }
      }

      [SpecialName]
      internal partial class IrregularActualsDebugTypeProxy
      {
        /// <summary>
        /// Holds the IrregularActuals case being inspected. It is hidden from the debugger's list
        /// of members.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal IrregularActuals _obj;

        /// <summary>
        /// Built by the debugger for an IrregularActuals instance, as named in that case's
        /// DebuggerTypeProxy attribute. It only keeps the reference it is given.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SimulationEventDetail))]
        [DebuggerNonUserCode]
        public IrregularActualsDebugTypeProxy(IrregularActuals obj)
        {
          _obj = obj;
        }
      }
    }
  }
}
