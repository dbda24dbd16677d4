/*
 * Defines immutable record-style carriers for simulation results: a schedule revision batch with
 * its input batch, generated and annotated events and two target finish values; irregular start
 * and finish records with before and after float and an impact flag; an early actual value; and
 * recovery details pairing out-of-band progress with early actuals. Most types take their values
 * through a constructor and expose them through read-only properties over internal fields.
 * Equality, hashing and ordering follow FSharp.Core structural semantics, so arrays are compared
 * by their elements rather than by reference. ToString renders through the F# %+A structured
 * formatter.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

namespace Da {
  public static partial class Simulation {
    /// <summary>
    /// Equality and hashing cover all five fields; ordering starts with inputBatch and hands the
    /// rest to CompareScheduleRevisionBatchRest.
    /// </summary>
    [Serializable]
    [CompilationMapping( SourceConstructFlags.RecordType )]
    public sealed class ScheduleRevisionBatch
        : IEquatable<ScheduleRevisionBatch>, IStructuralEquatable,
          IComparable<ScheduleRevisionBatch>, IComparable,
          IStructuralComparable {
      /// <summary>
      /// DynamicDependency keeps public and non-public fields and properties of this type from
      /// being trimmed, so reflection-based code such as the %+A formatter can still reach them.
      /// </summary>
      [DynamicDependency( DynamicallyAccessedMemberTypes.PublicFields
          | DynamicallyAccessedMemberTypes.NonPublicFields
          | DynamicallyAccessedMemberTypes.PublicProperties
          | DynamicallyAccessedMemberTypes.NonPublicProperties,
          typeof( ScheduleRevisionBatch ) )]
      public ScheduleRevisionBatch( SyntheticBatch inputBatch,
          SyntheticEvent[] generatedSyntheticEvents,
          AnnotatedSyntheticEvent[] annotatedEvents, int targetFinishPush,
          int targetFinishPull ) {
        // The arrays are stored as given, not copied, so a caller that mutates them later changes
        // this record's equality and hash, which are computed from the fields on every call.
        inputBatchField = inputBatch;
        generatedSyntheticEventsField = generatedSyntheticEvents;
        annotatedEventsField = annotatedEvents;
        targetFinishPushField = targetFinishPush;
        targetFinishPullField = targetFinishPull;
      }

      /// <summary>
      /// The CompilationMapping index gives each property its field position, 0 to 4, which F#
      /// reflection and printing use for field order.
      /// </summary>
      [CompilationMapping( SourceConstructFlags.Field, 0 )]
      public SyntheticBatch inputBatch => inputBatchField;

      [CompilationMapping( SourceConstructFlags.Field, 1 )]
      public SyntheticEvent[] generatedSyntheticEvents =>
          generatedSyntheticEventsField;

      [CompilationMapping( SourceConstructFlags.Field, 2 )]
      public AnnotatedSyntheticEvent[] annotatedEvents => annotatedEventsField;

      [CompilationMapping( SourceConstructFlags.Field, 3 )]
      public int targetFinishPush => targetFinishPushField;

      [CompilationMapping( SourceConstructFlags.Field, 4 )]
      public int targetFinishPull => targetFinishPullField;

      /// <summary>
      /// Backing fields are internal and not readonly, so code in the same assembly can write them;
      /// they are hidden from the debugger so each value is not shown twice.
      /// </summary>
      [DebuggerBrowsable( DebuggerBrowsableState.Never )]
      internal SyntheticBatch inputBatchField;

      [DebuggerBrowsable( DebuggerBrowsableState.Never )]
      internal SyntheticEvent[] generatedSyntheticEventsField;

      [DebuggerBrowsable( DebuggerBrowsableState.Never )]
      internal AnnotatedSyntheticEvent[] annotatedEventsField;

      [DebuggerBrowsable( DebuggerBrowsableState.Never )]
      internal int targetFinishPushField;

      [DebuggerBrowsable( DebuggerBrowsableState.Never )]
      internal int targetFinishPullField;

      public override string ToString() {
        // %+A prints the record with its field names; the format object is rebuilt on every call.
        var format = new PrintfFormat<FSharpFunc<ScheduleRevisionBatch, string>,
            Unit, string, string, ScheduleRevisionBatch>( "%+A" );
        return ExtraTopLevelOperators
            .PrintFormatToString<FSharpFunc<ScheduleRevisionBatch, string>>(
                format )
            .Invoke( this );
      }

      public int CompareTo( ScheduleRevisionBatch obj ) {
        // A null argument sorts before this instance, so the result is 1.
        if ( obj is null ) {
          return 1;
        }
        // inputBatch is compared first with the F# generic comparer, and a negative result is
        // returned at once.
        int result = inputBatchField.CompareTo( (object)obj.inputBatchField,
            LanguagePrimitives.GenericComparer );
        if ( result < 0 ) {
          return result;
        }
        // Zero and positive first results are passed, with both records, to
        // CompareScheduleRevisionBatchRest, and its return value is the answer.
        return CompareScheduleRevisionBatchRest( this, obj, result, null );
      }

      public int CompareTo( object obj ) {
        // A non-null argument of another type throws InvalidCastException; null casts to null and
        // yields 1.
        return CompareTo( (ScheduleRevisionBatch)obj );
      }

      public int CompareTo( object obj, IComparer comp ) {
        // Same cast rule as above, but the caller's comparer is forwarded to the helper.
        var other = (ScheduleRevisionBatch)obj;
        if ( other is null ) {
          return 1;
        }
        return CompareScheduleRevisionBatchWith( comp, this, other, null );
      }

      public int GetHashCode( IEqualityComparer comp ) {
        // Mix folds one value into the running hash by adding the value, the hash shifted left 6
        // and the hash shifted right 2 to a fixed constant; for example Mix(0, 7) = -1640531527 +
        // 7 = -1640531520.
        static int Mix( int hash, int value ) =>
            -1640531527 + ( value + ( ( hash << 6 ) + ( hash >> 2 ) ) );

        int hash = 0;
        // Fields are folded in reverse declaration order, inputBatch last; reordering these lines
        // changes every hash value but not equality.
        hash = Mix( hash, targetFinishPullField );
        hash = Mix( hash, targetFinishPushField );
        // Arrays are hashed by content through FSharp.Core, so two distinct arrays that compare
        // equal also hash alike, as Equals requires.
        hash = Mix( hash, LanguagePrimitives.HashCompare
            .GenericHashWithComparerIntrinsic( comp, annotatedEventsField ) );
        hash = Mix( hash, LanguagePrimitives.HashCompare
            .GenericHashWithComparerIntrinsic( comp,
                generatedSyntheticEventsField ) );
        hash = Mix( hash, inputBatchField.GetHashCode( comp ) );
        return hash;
      }

      public override int GetHashCode() {
        // The parameterless hash uses the F# generic equality comparer.
        return GetHashCode( LanguagePrimitives.GenericEqualityComparer );
      }

      public bool Equals( ScheduleRevisionBatch obj, IEqualityComparer comp ) {
        // A null argument is never equal.
        if ( obj is null ) {
          return false;
        }
        // Fields are checked in declaration order and the check stops at the first mismatch;
        // arrays are compared element by element using comp.
        return inputBatchField.Equals( obj.inputBatchField, comp )
            && LanguagePrimitives.HashCompare
                .GenericEqualityWithComparerIntrinsic( comp,
                    generatedSyntheticEventsField,
                    obj.generatedSyntheticEventsField )
            && LanguagePrimitives.HashCompare
                .GenericEqualityWithComparerIntrinsic( comp,
                    annotatedEventsField, obj.annotatedEventsField )
            && targetFinishPushField == obj.targetFinishPushField
            && targetFinishPullField == obj.targetFinishPullField;
      }

      public bool Equals( object obj, IEqualityComparer comp ) {
        // The type pattern rejects null and other types before the typed overload runs.
        return obj is ScheduleRevisionBatch other && Equals( other, comp );
      }

      public bool Equals( ScheduleRevisionBatch obj ) {
        if ( obj is null ) {
          return false;
        }
        // Same checks as the comparer overload, but the arrays go through FSharp.Core's
        // equivalence-relation equality instead of a supplied comparer.
        return inputBatchField.Equals( obj.inputBatchField )
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(
                generatedSyntheticEventsField,
                obj.generatedSyntheticEventsField )
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(
                annotatedEventsField, obj.annotatedEventsField )
            && targetFinishPushField == obj.targetFinishPushField
            && targetFinishPullField == obj.targetFinishPullField;
      }

      public override bool Equals( object obj ) {
        return obj is ScheduleRevisionBatch other && Equals( other );
      }
    }


    /// <summary>
    /// Holds one irregular start event with float values before and after it and an impact flag;
    /// equality covers all four fields and ordering is delegated to helper methods.
    /// </summary>
    [Serializable]
    [CompilationMapping( SourceConstructFlags.RecordType )]
    public sealed class IrregularActualStart
        : IEquatable<IrregularActualStart>, IStructuralEquatable,
          IComparable<IrregularActualStart>, IComparable,
          IStructuralComparable {
      [DynamicDependency( DynamicallyAccessedMemberTypes.PublicFields
          | DynamicallyAccessedMemberTypes.NonPublicFields
          | DynamicallyAccessedMemberTypes.PublicProperties
          | DynamicallyAccessedMemberTypes.NonPublicProperties,
          typeof( IrregularActualStart ) )]
      public IrregularActualStart( ActivityIrregularStartEvent startEvent,
          int beforeFloat, int afterFloat, bool hasImpact ) {
        startEventField = startEvent;
        beforeFloatField = beforeFloat;
        afterFloatField = afterFloat;
        hasImpactField = hasImpact;
      }

      [CompilationMapping( SourceConstructFlags.Field, 0 )]
      public ActivityIrregularStartEvent startEvent => startEventField;

      [CompilationMapping( SourceConstructFlags.Field, 1 )]
      public int beforeFloat => beforeFloatField;

      [CompilationMapping( SourceConstructFlags.Field, 2 )]
      public int afterFloat => afterFloatField;

      [CompilationMapping( SourceConstructFlags.Field, 3 )]
      public bool hasImpact => hasImpactField;

      [DebuggerBrowsable( DebuggerBrowsableState.Never )]
      internal ActivityIrregularStartEvent startEventField;

      [DebuggerBrowsable( DebuggerBrowsableState.Never )]
      internal int beforeFloatField;

      [DebuggerBrowsable( DebuggerBrowsableState.Never )]
      internal int afterFloatField;

      [DebuggerBrowsable( DebuggerBrowsableState.Never )]
      internal bool hasImpactField;

      public override string ToString() {
        var format = new PrintfFormat<FSharpFunc<IrregularActualStart, string>,
            Unit, string, string, IrregularActualStart>( "%+A" );
        return ExtraTopLevelOperators
            .PrintFormatToString<FSharpFunc<IrregularActualStart, string>>(
                format )
            .Invoke( this );
      }

      public int CompareTo( IrregularActualStart obj ) {
        // A null argument sorts before this instance, giving 1.
        if ( obj is null ) {
          return 1;
        }
        // Every non-null comparison is left to CompareIrregularActualStart.
        return CompareIrregularActualStart( this, obj, null );
      }

      public int CompareTo( object obj ) {
        return CompareTo( (IrregularActualStart)obj );
      }

      public int CompareTo( object obj, IComparer comp ) {
        // Both the raw object and its cast form go to the helper together with comp; an argument
        // of another type throws InvalidCastException here.
        var other = (IrregularActualStart)obj;
        return CompareIrregularActualStartWith( comp, this, obj, other, null );
      }

      public int GetHashCode( IEqualityComparer comp ) {
        static int Mix( int hash, int value ) =>
            -1640531527 + ( value + ( ( hash << 6 ) + ( hash >> 2 ) ) );

        int hash = 0;
        // hasImpact enters the hash as 1 or 0, followed by the two floats and then the event, in
        // reverse declaration order.
        hash = Mix( hash, hasImpactField ? 1 : 0 );
        hash = Mix( hash, afterFloatField );
        hash = Mix( hash, beforeFloatField );
        hash = Mix( hash, startEventField.GetHashCode( comp ) );
        return hash;
      }

      public override int GetHashCode() {
        return GetHashCode( LanguagePrimitives.GenericEqualityComparer );
      }

      public bool Equals( IrregularActualStart obj, IEqualityComparer comp ) {
        if ( obj is null ) {
          return false;
        }
        // The event uses its own comparer-aware Equals; the two floats and the flag are plain
        // value checks.
        return startEventField.Equals( obj.startEventField, comp )
            && beforeFloatField == obj.beforeFloatField
            && afterFloatField == obj.afterFloatField
            && hasImpactField == obj.hasImpactField;
      }

      public bool Equals( object obj, IEqualityComparer comp ) {
        return obj is IrregularActualStart other && Equals( other, comp );
      }

      public bool Equals( IrregularActualStart obj ) {
        if ( obj is null ) {
          return false;
        }
        return startEventField.Equals( obj.startEventField )
            && beforeFloatField == obj.beforeFloatField
            && afterFloatField == obj.afterFloatField
            && hasImpactField == obj.hasImpactField;
      }

      public override bool Equals( object obj ) {
        return obj is IrregularActualStart other && Equals( other );
      }
    }


    public readonly partial struct EarlyActual
        : IEquatable<EarlyActual>, IStructuralEquatable,
          IComparable<EarlyActual>, IComparable, IStructuralComparable {
      /// <summary>
      /// Being a readonly struct, its six values cannot change after construction, so its hash and
      /// ordering stay fixed once stored in a set or sorted list.
      /// </summary>
      public EarlyActual( int activityId, int forecast, int workingTimeDelta,
          bool isStart, bool forcedStart, bool hasImpact ) {
        this.activityId = activityId;
        this.forecast = forecast;
        this.workingTimeDelta = workingTimeDelta;
        this.isStart = isStart;
        this.forcedStart = forcedStart;
        this.hasImpact = hasImpact;
      }

      public int ActivityId => activityId;
      public int Forecast => forecast;
      public int WorkingTimeDelta => workingTimeDelta;
      public bool IsStart => isStart;
      public bool ForcedStart => forcedStart;
      public bool HasImpact => hasImpact;

      /// <summary>
      /// Orders by activityId, then forecast, workingTimeDelta, isStart, forcedStart and hasImpact,
      /// stopping at the first difference, and comp is ignored; ids 3 and 5 give a negative result
      /// without looking further, and equal earlier fields with isStart false against true also
      /// give negative, since false sorts first. Unboxing a null argument throws
      /// NullReferenceException, and one of another type throws InvalidCastException.
      /// </summary>
      public int CompareTo( object obj, IComparer comp ) {
        var other = (EarlyActual)obj;
        int result = activityId.CompareTo( other.activityId );
        if ( result != 0 ) {
          return result;
        }
        result = forecast.CompareTo( other.forecast );
        if ( result != 0 ) {
          return result;
        }
        result = workingTimeDelta.CompareTo( other.workingTimeDelta );
        if ( result != 0 ) {
          return result;
        }
        result = isStart.CompareTo( other.isStart );
        if ( result != 0 ) {
          return result;
        }
        result = forcedStart.CompareTo( other.forcedStart );
        if ( result != 0 ) {
          return result;
        }
        return hasImpact.CompareTo( other.hasImpact );
      }

      public int GetHashCode( IEqualityComparer comp ) {
        static int Mix( int hash, int value ) =>
            -1640531527 + ( value + ( ( hash << 6 ) + ( hash >> 2 ) ) );

        int hash = 0;
        // Hashing runs in reverse of the comparison order and ignores comp; the flags enter as 1
        // or 0.
        hash = Mix( hash, hasImpact ? 1 : 0 );
        hash = Mix( hash, forcedStart ? 1 : 0 );
        hash = Mix( hash, isStart ? 1 : 0 );
        hash = Mix( hash, workingTimeDelta );
        hash = Mix( hash, forecast );
        hash = Mix( hash, activityId );
        return hash;
      }

      public override int GetHashCode() {
        return GetHashCode( LanguagePrimitives.GenericEqualityComparer );
      }

      public bool Equals( EarlyActual obj, IEqualityComparer comp ) {
        // comp is ignored, because every field is an int or bool and plain equality gives the same
        // answer.
        return Equals( obj );
      }

      public bool Equals( object obj, IEqualityComparer comp ) {
        return obj is EarlyActual other && Equals( other, comp );
      }

      public bool Equals( EarlyActual obj ) {
        // All six fields must match.
        return activityId == obj.activityId
            && forecast == obj.forecast
            && workingTimeDelta == obj.workingTimeDelta
            && isStart == obj.isStart
            && forcedStart == obj.forcedStart
            && hasImpact == obj.hasImpact;
      }

      public override bool Equals( object obj ) {
        return obj is EarlyActual other && Equals( other );
      }
    }


    [Serializable]
    [CompilationMapping( SourceConstructFlags.RecordType )]
    public sealed partial class IrregularActualFinish
        : IEquatable<IrregularActualFinish>, IStructuralEquatable,
          IComparable<IrregularActualFinish>, IComparable,
          IStructuralComparable {
      /// <summary>
      /// Same field layout as IrregularActualStart but holding a finish event; the fields are
      /// internal and can be written from anywhere in the assembly.
      /// </summary>
      [DebuggerBrowsable( DebuggerBrowsableState.Never )]
      internal ActivityIrregularFinishEvent finishEventField;

      /// <summary>
      /// The before and after floats are plain ints, and no range is enforced on them here.
      /// </summary>
      [DebuggerBrowsable( DebuggerBrowsableState.Never )]
      internal int beforeFloatField;

      [DebuggerBrowsable( DebuggerBrowsableState.Never )]
      internal int afterFloatField;

      [DebuggerBrowsable( DebuggerBrowsableState.Never )]
      internal bool hasImpactField;
    }


    /// <summary>
    /// As a readonly struct, its default value holds two null arrays; equality and ordering cover
    /// both arrays.
    /// </summary>
    [Serializable]
    [CompilationMapping( SourceConstructFlags.RecordType )]
    public readonly struct RecoveryDetails
        : IEquatable<RecoveryDetails>, IStructuralEquatable,
          IComparable<RecoveryDetails>, IComparable, IStructuralComparable {
      [DynamicDependency( DynamicallyAccessedMemberTypes.PublicFields
          | DynamicallyAccessedMemberTypes.NonPublicFields
          | DynamicallyAccessedMemberTypes.PublicProperties
          | DynamicallyAccessedMemberTypes.NonPublicProperties,
          typeof( RecoveryDetails ) )]
      public RecoveryDetails( OutOfBandActivityProgress[] outOfBandProgress,
         EarlyActual[] earlyActuals ) {
        // The array references are stored without copying; the readonly fields keep the references
        // fixed, but their elements can still be changed through the caller's arrays.
        outOfBandProgressField = outOfBandProgress;
        earlyActualsField = earlyActuals;
      }

      [CompilationMapping( SourceConstructFlags.Field, 0 )]
      public OutOfBandActivityProgress[] outOfBandProgress =>
          outOfBandProgressField;

      [CompilationMapping( SourceConstructFlags.Field, 1 )]
      public EarlyActual[] earlyActuals => earlyActualsField;

      [DebuggerBrowsable( DebuggerBrowsableState.Never )]
      internal readonly OutOfBandActivityProgress[] outOfBandProgressField;

      [DebuggerBrowsable( DebuggerBrowsableState.Never )]
      internal readonly EarlyActual[] earlyActualsField;

      public override string ToString() {
        var format = new PrintfFormat<FSharpFunc<RecoveryDetails, string>,
            Unit, string, string, RecoveryDetails>( "%+A" );
        return ExtraTopLevelOperators
            .PrintFormatToString<FSharpFunc<RecoveryDetails, string>>( format )
            .Invoke( this );
      }

      public int CompareTo( RecoveryDetails obj ) {
        // The typed overload orders with the F# generic comparer.
        return CompareTo( obj, LanguagePrimitives.GenericComparer );
      }

      public int CompareTo( object obj ) {
        // Unboxing null throws NullReferenceException, and an argument of another type throws
        // InvalidCastException.
        return CompareTo( (RecoveryDetails)obj );
      }

      public int CompareTo( object obj, IComparer comp ) {
        return CompareTo( (RecoveryDetails)obj, comp );
      }

      private int CompareTo( RecoveryDetails other, IComparer comp ) {
        // outOfBandProgress decides the order first; earlyActuals are compared only when the first
        // arrays compare equal.
        int result = LanguagePrimitives.HashCompare
            .GenericComparisonWithComparerIntrinsic( comp,
                outOfBandProgressField, other.outOfBandProgressField );
        if ( result != 0 ) {
          return result;
        }
        return LanguagePrimitives.HashCompare
            .GenericComparisonWithComparerIntrinsic( comp, earlyActualsField,
                other.earlyActualsField );
      }

      public int GetHashCode( IEqualityComparer comp ) {
        static int Mix( int hash, int value ) =>
            -1640531527 + ( value + ( ( hash << 6 ) + ( hash >> 2 ) ) );

        int hash = 0;
        // Hashing runs in reverse of the comparison order, earlyActuals first; the first step
        // gives -1640531527 plus that array's hash.
        hash = Mix( hash, LanguagePrimitives.HashCompare
            .GenericHashWithComparerIntrinsic( comp, earlyActualsField ) );
        hash = Mix( hash, LanguagePrimitives.HashCompare
            .GenericHashWithComparerIntrinsic( comp, outOfBandProgressField ) );
        return hash;
      }

      public override int GetHashCode() {
        return GetHashCode( LanguagePrimitives.GenericEqualityComparer );
      }

      public bool Equals( RecoveryDetails obj, IEqualityComparer comp ) {
        // No null check is needed because a struct argument always exists; both arrays must match
        // element by element under comp.
        return LanguagePrimitives.HashCompare
                .GenericEqualityWithComparerIntrinsic( comp,
                    outOfBandProgressField, obj.outOfBandProgressField )
            && LanguagePrimitives.HashCompare
                .GenericEqualityWithComparerIntrinsic( comp,
                    earlyActualsField, obj.earlyActualsField );
      }

      public bool Equals( object obj, IEqualityComparer comp ) {
        return obj is RecoveryDetails other && Equals( other, comp );
      }

      public bool Equals( RecoveryDetails obj ) {
        // Both arrays are compared with FSharp.Core's equivalence-relation equality, the form the
        // parameterless hash and Equals pair with.
        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(
                outOfBandProgressField, obj.outOfBandProgressField )
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(
                earlyActualsField, obj.earlyActualsField );
      }

      public override bool Equals( object obj ) {
        return obj is RecoveryDetails other && Equals( other );
      }
    }
  }
}
