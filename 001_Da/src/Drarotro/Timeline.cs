/*
 * Defines two immutable record types with F# structural semantics: one holds a period's id,
 * number, start and finish dates and four nested values, and the other holds a single instant's
 * indexes, an optional last event index, a half-step flag and two nested values. Each value is set
 * once in a constructor and exposed through read-only properties. Equality, ordering and hashing
 * all walk the fields in declaration order. Nested record-typed fields are handed to their own
 * structural CompareTo, Equals and GetHashCode, and the comparer passed by the caller is threaded
 * through. The types share no state, and nothing needs to be called in a set order after
 * construction.
 */
using M = Microsoft.FSharp.Core;
namespace Da
{
  /// <summary>
  /// Sealed, serializable record of eight values with no setters, so an instance cannot change
  /// after construction. It implements both the typed and the structural equality and comparison
  /// interfaces, which lets it serve as a dictionary key, a set element or a sort key without a
  /// custom comparer.
  /// </summary>
  [global::System.Serializable, M.CompilationMapping(M.SourceConstructFlags.RecordType)]
    public sealed class TimelinePeriodProps : global::System.IEquatable<TimelinePeriodProps>, global::System.Collections.IStructuralEquatable, global::System.IComparable<TimelinePeriodProps>, global::System.IComparable, global::System.Collections.IStructuralComparable
  {
        /// <summary>
        /// Backing fields are hidden from the debugger, so only the matching properties show when
        /// inspecting an instance. They are internal, but the constructor is the only code in this
        /// file that writes them.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int periodIdField;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int periodNumberField;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::System.DateTime periodStartDateField;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::System.DateTime periodFinishDateField;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Da.TimelineNodeDescription descriptionField;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Da.SimulationEventPartition simulationPartitionField;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Da.TargetFinishStats targetFinishStatsField;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Da.Shared.PushPullSummary pushPullSummaryField;
        
        /// <summary>
        /// The CompilationMapping index gives each property's position in the record, 0 through 7.
        /// The constructor parameters, the comparison order and the equality order follow the same
        /// sequence.
        /// </summary>
        [M.CompilationMapping(M.SourceConstructFlags.Field, 0)]
        public int periodId
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
get
                {return this.periodIdField;}
        }
        [M.CompilationMapping(M.SourceConstructFlags.Field, 1)]
        public int periodNumber
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
get
                {return this.periodNumberField;}
        }
        [M.CompilationMapping(M.SourceConstructFlags.Field, 2)]
        public global::System.DateTime periodStartDate
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
get
                {return this.periodStartDateField;}
        }
        [M.CompilationMapping(M.SourceConstructFlags.Field, 3)]
        public global::System.DateTime periodFinishDate
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
get
                {return this.periodFinishDateField;}
        }
        [M.CompilationMapping(M.SourceConstructFlags.Field, 4)]
        public Da.TimelineNodeDescription description
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
get
                {return this.descriptionField;}
        }
        [M.CompilationMapping(M.SourceConstructFlags.Field, 5)]
        public Da.SimulationEventPartition simulationPartition
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
get
                {return this.simulationPartitionField;}
        }
        [M.CompilationMapping(M.SourceConstructFlags.Field, 6)]
        public Da.TargetFinishStats targetFinishStats
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
get
                {return this.targetFinishStatsField;}
        }
        [M.CompilationMapping(M.SourceConstructFlags.Field, 7)]
        public global::Da.Shared.PushPullSummary pushPullSummary
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
get
                {return this.pushPullSummaryField;}
        }
  
    /// <summary>
    /// DynamicDependency keeps the public and non-public fields and properties of this type when
    /// the app is trimmed, so reflection-based printing or serialization can still find them.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Da.TimelinePeriodProps))]
    public TimelinePeriodProps(int periodId, int periodNumber, global::System.DateTime periodStartDate, global::System.DateTime periodFinishDate, Da.TimelineNodeDescription description, Da.SimulationEventPartition simulationPartition, Da.TargetFinishStats targetFinishStats, global::Da.Shared.PushPullSummary pushPullSummary)  {
      this.periodIdField = periodId;
      this.periodNumberField = periodNumber;
      this.periodStartDateField = periodStartDate;
      this.periodFinishDateField = periodFinishDate;
      this.descriptionField = description;
      this.simulationPartitionField = simulationPartition;
      this.targetFinishStatsField = targetFinishStats;
      this.pushPullSummaryField = pushPullSummary;
    }
  
    /// <summary>
    /// Renders the whole record with F# structured "%+A" formatting. The output depends on how the
    /// nested field types print themselves.
    /// </summary>
    public override global::System.String ToString()
      {
        return M.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<Da.TimelinePeriodProps, global::System.String>>(new M.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<Da.TimelinePeriodProps, global::System.String>, M.Unit, global::System.String, global::System.String, Da.TimelinePeriodProps>("%+A")).Invoke(this);
      }
    
  /// <summary>
  /// Object-level equality uses an `as` cast, so a null argument or one of any other type yields
  /// false instead of throwing, and a match goes on to the typed Equals.
  /// </summary>
  public sealed override bool Equals(object obj)
      {
        TimelinePeriodProps that = obj as Da.TimelinePeriodProps;
        if (that != null)
          {return this.Equals(that);}
        else
          {return false;}
      }
  
  /// <summary>
  /// Uses F#'s generic equality comparer so the default hash agrees with the comparer-based
  /// GetHashCode below, and instances that are Equal produce the same hash as long as the nested
  /// field types keep their own hash and equality consistent.
  /// </summary>
  public sealed override int GetHashCode() {return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);}
  
  
  /// <summary>
  /// Lexicographic ordering over the eight fields in declaration order: each field is compared in
  /// turn and the first nonzero result is returned. For example, ids 3 and 3 tie, then numbers 1
  /// and 2 give -1, so the dates are never examined.
  /// </summary>
  public int CompareTo(Da.TimelinePeriodProps obj)
      {
        // Null handling: two nulls compare as 0, and a non-null instance sorts after a null
        // argument by returning 1.
        if (this == null)
          {
            if (obj == null)
              {return 0;}
            else
              {return -1;}
          }
        else
          {
            if (obj == null)
              {return 1;}
            else
              {
                // The generic comparer fetched at each level is what the nested fields receive
                // further down, so this typed overload behaves like the structural one below
                // called with F#'s generic comparer.
                global::System.Collections.IComparer comp10 = M.LanguagePrimitives.GenericComparer;
                int n23 = this.periodIdField;
                int n24 = obj.periodIdField;
                // Yields exactly -1, 0 or 1 from two booleans instead of subtracting, so no
                // overflow is possible. For example, int.MinValue against 1 gives -1, where the
                // difference would wrap to a positive number.
                int c25 = -(n23 < n24 ? 1 : 0) + (n23 > n24 ? 1 : 0);
                if (c25 < 0)
                  {return c25;}
                else
                  {
                    if (c25 > 0)
                      {return c25;}
                    else
                      {
                        global::System.Collections.IComparer comp11 = M.LanguagePrimitives.GenericComparer;
                        int n26 = this.periodNumberField;
                        int n27 = obj.periodNumberField;
                        int c28 = -(n26 < n27 ? 1 : 0) + (n26 > n27 ? 1 : 0);
                        if (c28 < 0)
                          {return c28;}
                        else
                          {
                            if (c28 > 0)
                              {return c28;}
                            else
                              {
                                global::System.Collections.IComparer comp12 = M.LanguagePrimitives.GenericComparer;
                                // DateTime.Compare orders by ticks, so an earlier start sorts
                                // first among periods with equal id and number.
                                int c29 = global::System.DateTime.Compare(this.periodStartDateField, obj.periodStartDateField);
                                if (c29 < 0)
                                  {return c29;}
                                else
                                  {
                                    if (c29 > 0)
                                      {return c29;}
                                    else
                                      {
                                        global::System.Collections.IComparer comp13 = M.LanguagePrimitives.GenericComparer;
                                        int c30 = global::System.DateTime.Compare(this.periodFinishDateField, obj.periodFinishDateField);
                                        if (c30 < 0)
                                          {return c30;}
                                        else
                                          {
                                            if (c30 > 0)
                                              {return c30;}
                                            else
                                              {
                                                global::System.Collections.IComparer comp14 = M.LanguagePrimitives.GenericComparer;
                                                // From here on, ordering is delegated to the nested
                                                // types through their CompareTo(object, IComparer),
                                                // passing the generic comparer so their own inner
                                                // fields are compared the same way.
                                                int c31 = this.descriptionField.CompareTo((object)obj.descriptionField, comp14);
                                                if (c31 < 0)
                                                  {return c31;}
                                                else
                                                  {
                                                    if (c31 > 0)
                                                      {return c31;}
                                                    else
                                                      {
                                                        global::System.Collections.IComparer comp15 = M.LanguagePrimitives.GenericComparer;
                                                        int c32 = this.simulationPartitionField.CompareTo((object)obj.simulationPartitionField, comp15);
                                                        if (c32 < 0)
                                                          {return c32;}
                                                        else
                                                          {
                                                            if (c32 > 0)
                                                              {return c32;}
                                                            else
                                                              {
                                                                global::System.Collections.IComparer comp16 = M.LanguagePrimitives.GenericComparer;
                                                                int c33 = this.targetFinishStatsField.CompareTo((object)obj.targetFinishStatsField, comp16);
                                                                if (c33 < 0)
                                                                  {return c33;}
                                                                else
                                                                  {
                                                                    if (c33 > 0)
                                                                      {return c33;}
                                                                    else
                                                                      {
                                                                        global::System.Collections.IComparer comp17 = M.LanguagePrimitives.GenericComparer;
                                                                        // The last field's result is returned unchanged. The
                                                                        // integer and date steps give only -1, 0 or 1, but
                                                                        // this delegated value may have another magnitude,
                                                                        // so callers should rely only on its sign.
                                                                        return this.pushPullSummaryField.CompareTo((object)obj.pushPullSummaryField, comp17);
                                                                      }
                                                                  }
                                                              }
                                                          }
                                                      }
                                                  }
                                              }
                                          }
                                      }
                                  }
                              }
                          }
                      }
                  }
              }
          }
      }
    
  /// <summary>
  /// Non-generic IComparable entry point. A null argument reaches the typed overload and gives 1,
  /// while an argument of any other type fails the explicit cast with InvalidCastException.
  /// </summary>
  public int CompareTo(object obj)
      {
        return this.CompareTo((Da.TimelinePeriodProps)obj);
      }
    
    /// <summary>
    /// Structural comparison used by F# compare and by IStructuralComparable callers. It follows
    /// the same field order as the typed overload but passes the caller's comparer to every nested
    /// field.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
      {
        // The argument is cast up front, so an argument of another type throws
        // InvalidCastException before any field is read, while null passes through and is handled
        // by the checks below.
        TimelinePeriodProps that = (global::Da.TimelinePeriodProps)obj;
        if (this == null)
          {
            if (((global::Da.TimelinePeriodProps)obj) == null)
              {return 0;}
            else
              {return -1;}
          }
        else
          {
            if (((global::Da.TimelinePeriodProps)obj) == null)
              {return 1;}
            else
              {
                int n23 = this.periodIdField;
                int n24 = that.periodIdField;
                int c25 = -(n23 < n24 ? 1 : 0) + (n23 > n24 ? 1 : 0);
                if (c25 < 0)
                  {return c25;}
                else
                  {
                    if (c25 > 0)
                      {return c25;}
                    else
                      {
                        int n26 = this.periodNumberField;
                        int n27 = that.periodNumberField;
                        int c28 = -(n26 < n27 ? 1 : 0) + (n26 > n27 ? 1 : 0);
                        if (c28 < 0)
                          {return c28;}
                        else
                          {
                            if (c28 > 0)
                              {return c28;}
                            else
                              {
                                int c29 = global::System.DateTime.Compare(this.periodStartDateField, that.periodStartDateField);
                                if (c29 < 0)
                                  {return c29;}
                                else
                                  {
                                    if (c29 > 0)
                                      {return c29;}
                                    else
                                      {
                                        int c30 = global::System.DateTime.Compare(this.periodFinishDateField, that.periodFinishDateField);
                                        if (c30 < 0)
                                          {return c30;}
                                        else
                                          {
                                            if (c30 > 0)
                                              {return c30;}
                                            else
                                              {
                                                // The caller's comparer, not the generic one, goes
                                                // to each nested field, which lets a custom
                                                // IComparer change how nested values order.
                                                int c31 = this.descriptionField.CompareTo((object)that.descriptionField, comp);
                                                if (c31 < 0)
                                                  {return c31;}
                                                else
                                                  {
                                                    if (c31 > 0)
                                                      {return c31;}
                                                    else
                                                      {
                                                        int c32 = this.simulationPartitionField.CompareTo((object)that.simulationPartitionField, comp);
                                                        if (c32 < 0)
                                                          {return c32;}
                                                        else
                                                          {
                                                            if (c32 > 0)
                                                              {return c32;}
                                                            else
                                                              {
                                                                int c33 = this.targetFinishStatsField.CompareTo((object)that.targetFinishStatsField, comp);
                                                                if (c33 < 0)
                                                                  {return c33;}
                                                                else
                                                                  {
                                                                    if (c33 > 0)
                                                                      {return c33;}
                                                                    else
                                                                      {
                                                                        return this.pushPullSummaryField.CompareTo((object)that.pushPullSummaryField, comp);
                                                                      }
                                                                  }
                                                              }
                                                          }
                                                      }
                                                  }
                                              }
                                          }
                                      }
                                  }
                              }
                          }
                      }
                  }
              }
          }
      }
    
    /// <summary>
    /// Typed equality checks the fields in declaration order and returns false at the first
    /// mismatch, so cheap integer checks run before the nested comparisons. Two nulls are equal,
    /// and null against non-null is not.
    /// </summary>
    public bool Equals(Da.TimelinePeriodProps obj)
      {
        if (this == null)
          {
            if (obj == null)
              {return true;}
            else
              {return false;}
          }
        else
          {
            if (obj == null)
              {return false;}
            else
              {
                // Identical ids are necessary but not sufficient: two periods with the same id and
                // different dates are unequal.
                if (this.periodIdField == obj.periodIdField)
                  {
                    if (this.periodNumberField == obj.periodNumberField)
                      {
                        // DateTime.Equals compares ticks only, matching the DateTime.Compare used
                        // for ordering, so equality and ordering agree on dates.
                        if (global::System.DateTime.Equals(this.periodStartDateField, obj.periodStartDateField))
                          {
                            if (global::System.DateTime.Equals(this.periodFinishDateField, obj.periodFinishDateField))
                              {
                                // Nested values use their own Equals(object), which is the default
                                // equality of those types, not a comparer-driven one.
                                if (this.descriptionField.Equals((object)obj.descriptionField))
                                  {
                                    if (this.simulationPartitionField.Equals((object)obj.simulationPartitionField))
                                      {
                                        if (this.targetFinishStatsField.Equals((object)obj.targetFinishStatsField))
                                          {return this.pushPullSummaryField.Equals((object)obj.pushPullSummaryField);}
                                        else
                                          {return false;}
                                      }
                                    else
                                      {return false;}
                                  }
                                else
                                  {return false;}
                              }
                            else
                              {return false;}
                          }
                        else
                          {return false;}
                      }
                    else
                      {return false;}
                  }
                else
                  {return false;}
              }
          }
      }
    
    /// <summary>
    /// Structural equality for IStructuralEquatable callers. It has the same order and
    /// short-circuiting as the typed Equals, but passes the supplied comparer into every nested
    /// field.
    /// </summary>
    public bool Equals(Da.TimelinePeriodProps obj, global::System.Collections.IEqualityComparer comp)
      {
        if (this == null)
          {
            if (obj == null)
              {return true;}
            else
              {return false;}
          }
        else
          {
            if (obj == null)
              {return false;}
            else
              {
                if (this.periodIdField == obj.periodIdField)
                  {
                    if (this.periodNumberField == obj.periodNumberField)
                      {
                        if (global::System.DateTime.Equals(this.periodStartDateField, obj.periodStartDateField))
                          {
                            if (global::System.DateTime.Equals(this.periodFinishDateField, obj.periodFinishDateField))
                              {
                                // The comparer reaches the nested fields only; integers and dates
                                // are still compared directly, whatever comparer is supplied.
                                if (this.descriptionField.Equals(obj.descriptionField, comp))
                                  {
                                    if (this.simulationPartitionField.Equals(obj.simulationPartitionField, comp))
                                      {
                                        if (this.targetFinishStatsField.Equals(obj.targetFinishStatsField, comp))
                                          {return this.pushPullSummaryField.Equals((object)obj.pushPullSummaryField, comp);}
                                        else
                                          {return false;}
                                      }
                                    else
                                      {return false;}
                                  }
                                else
                                  {return false;}
                              }
                            else
                              {return false;}
                          }
                        else
                          {return false;}
                      }
                    else
                      {return false;}
                  }
                else
                  {return false;}
              }
          }
      }
    
    /// <summary>
    /// Structural entry for an untyped argument: null or a different type gives false, and anything
    /// else continues in the comparer-based typed Equals.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
      {
        TimelinePeriodProps that = obj as global::Da.TimelinePeriodProps;
        if (that != null)
          {return this.Equals(that, comp);}
        else
          {return false;}
      }
    
  /// <summary>
  /// Combines all eight fields into one hash by folding them into an accumulator that starts at 0.
  /// Each step adds the field hash and the accumulator shifted left 6 and right 2 to a fixed
  /// constant. As a small trace of the mixing part, an accumulator of 8 contributes (8 &lt;&lt; 6)
  /// + (8 &gt;&gt; 2) = 512 + 2 = 514.
  /// </summary>
  public int GetHashCode(global::System.Collections.IEqualityComparer comp)
      {
        if (this == null)
          {return 0;}
        else
          {
            // Starting from 0 makes the first step reduce to the constant plus the last field's
            // hash, because both shift terms are 0.
            int i10 = 0;
            global::System.Collections.IEqualityComparer comp9 = comp;
            // Fields are folded in reverse declaration order, so the push/pull summary goes in
            // first and the id is mixed in last.
            i10 = -1640531527 + (this.pushPullSummaryField.GetHashCode(comp9) + (((i10 << 6) + (i10 >> 2))));
            i10 = -1640531527 + (this.targetFinishStatsField.GetHashCode(comp9) + (((i10 << 6) + (i10 >> 2))));
            i10 = -1640531527 + (this.simulationPartitionField.GetHashCode(comp9) + (((i10 << 6) + (i10 >> 2))));
            i10 = -1640531527 + (this.descriptionField.GetHashCode(comp9) + (((i10 << 6) + (i10 >> 2))));
            // Dates are hashed through the F# comparer-aware hash intrinsic with the caller's
            // comparer, while nested record fields receive the same comparer through their own
            // GetHashCode.
            i10 = -1640531527 + (M.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.DateTime>(comp, this.periodFinishDateField) + (((i10 << 6) + (i10 >> 2))));
            i10 = -1640531527 + (M.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.DateTime>(comp, this.periodStartDateField) + (((i10 << 6) + (i10 >> 2))));
            // Integer fields add their value directly as their hash, so periods that differ only
            // in number still tend to hash differently after mixing.
            i10 = -1640531527 + (this.periodNumberField + (((i10 << 6) + (i10 >> 2))));
            // The id goes into the final step, and the accumulator is returned with no further
            // mixing.
            i10 = -1640531527 + (this.periodIdField + (((i10 << 6) + (i10 >> 2))));
            return i10;
          }
      }
  
  }

    /// <summary>
    /// Sealed, serializable record of six values describing one instant, with the same equality,
    /// ordering and hashing pattern as the period record: the fields are compared in declaration
    /// order, and the nested values delegate to their own structural methods.
    /// </summary>
    [global::System.Serializable, M.CompilationMapping(M.SourceConstructFlags.RecordType)]
    public sealed class TimelineInstantProps : global::System.IEquatable<TimelineInstantProps>, global::System.Collections.IStructuralEquatable, global::System.IComparable<TimelineInstantProps>, global::System.IComparable, global::System.Collections.IStructuralComparable
  {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int timelineEventIdxField;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int instantField;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpValueOption<global::System.Int32> lastSimEvtIdxField;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::System.Boolean isHalfStepField;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Da.TargetFinishStats targetFinishStatsField;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Da.TimelineNodeDescription descriptionField;
        
        [M.CompilationMapping(M.SourceConstructFlags.Field, 0)]
        public int timelineEventIdx
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
get
                {return this.timelineEventIdxField;}
        }
        [M.CompilationMapping(M.SourceConstructFlags.Field, 1)]
        public int instant
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
get
                {return this.instantField;}
        }
        [M.CompilationMapping(M.SourceConstructFlags.Field, 2)]
        public global::Microsoft.FSharp.Core.FSharpValueOption<global::System.Int32> lastSimEvtIdx
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
get
                {return this.lastSimEvtIdxField;}
        }
        [M.CompilationMapping(M.SourceConstructFlags.Field, 3)]
        public global::System.Boolean isHalfStep
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
get
                {return this.isHalfStepField;}
        }
        [M.CompilationMapping(M.SourceConstructFlags.Field, 4)]
        public Da.TargetFinishStats targetFinishStats
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
get
                {return this.targetFinishStatsField;}
        }
        [M.CompilationMapping(M.SourceConstructFlags.Field, 5)]
        public Da.TimelineNodeDescription description
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
get
                {return this.descriptionField;}
        }
  
    /// <summary>
    /// Keeps this type's fields and properties when the app is trimmed, so reflection-based
    /// printing and serialization still see them.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Da.TimelineInstantProps))]
    public TimelineInstantProps(int timelineEventIdx, int instant, global::Microsoft.FSharp.Core.FSharpValueOption<global::System.Int32> lastSimEvtIdx, global::System.Boolean isHalfStep, Da.TargetFinishStats targetFinishStats, Da.TimelineNodeDescription description)  {
      this.timelineEventIdxField = timelineEventIdx;
      this.instantField = instant;
      this.lastSimEvtIdxField = lastSimEvtIdx;
      this.isHalfStepField = isHalfStep;
      this.targetFinishStatsField = targetFinishStats;
      this.descriptionField = description;
    }
  
    /// <summary>
    /// Prints the record with F# structured "%+A" formatting, which includes the option case and
    /// the nested values.
    /// </summary>
    public override global::System.String ToString()
      {
        return M.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<Da.TimelineInstantProps, global::System.String>>(new M.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<Da.TimelineInstantProps, global::System.String>, M.Unit, global::System.String, global::System.String, Da.TimelineInstantProps>("%+A")).Invoke(this);
      }
    
  /// <summary>
  /// Null or a different type gives false; a matching type goes to the typed Equals.
  /// </summary>
  public sealed override bool Equals(object obj)
      {
        TimelineInstantProps that = obj as Da.TimelineInstantProps;
        if (that != null)
          {return this.Equals(that);}
        else
          {return false;}
      }
  
  /// <summary>
  /// Default hash via F#'s generic equality comparer, kept in step with the comparer-based
  /// GetHashCode below.
  /// </summary>
  public sealed override int GetHashCode() {return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);}
  
  
  /// <summary>
  /// Lexicographic order over six fields: the two integers, then the optional index, the flag, and
  /// the two nested values. For example, equal event indexes with instants 4 and 7 return -1 at the
  /// second step.
  /// </summary>
  public int CompareTo(Da.TimelineInstantProps obj)
      {
        if (this == null)
          {
            if (obj == null)
              {return 0;}
            else
              {return -1;}
          }
        else
          {
            // A non-null instance sorts after a null argument, and two nulls tie.
            if (obj == null)
              {return 1;}
            else
              {
                global::System.Collections.IComparer comp10 = M.LanguagePrimitives.GenericComparer;
                int n24 = this.timelineEventIdxField;
                int n25 = obj.timelineEventIdxField;
                // Sign-only integer comparison without subtraction, so extreme values such as
                // int.MinValue cannot overflow.
                int c26 = -(n24 < n25 ? 1 : 0) + (n24 > n25 ? 1 : 0);
                if (c26 < 0)
                  {return c26;}
                else
                  {
                    if (c26 > 0)
                      {return c26;}
                    else
                      {
                        global::System.Collections.IComparer comp11 = M.LanguagePrimitives.GenericComparer;
                        int n27 = this.instantField;
                        int n28 = obj.instantField;
                        int c29 = -(n27 < n28 ? 1 : 0) + (n27 > n28 ? 1 : 0);
                        if (c29 < 0)
                          {return c29;}
                        else
                          {
                            if (c29 > 0)
                              {return c29;}
                            else
                              {
                                global::System.Collections.IComparer comp12 = M.LanguagePrimitives.GenericComparer;
                                // The optional index is compared through its structural CompareTo
                                // with F#'s generic comparer. Under that comparison, an empty
                                // option orders before any present value.
                                int c31 = this.lastSimEvtIdxField.CompareTo((object)obj.lastSimEvtIdxField, comp12);
                                if (c31 < 0)
                                  {return c31;}
                                else
                                  {
                                    if (c31 > 0)
                                      {return c31;}
                                    else
                                      {
                                        global::System.Collections.IComparer comp13 = M.LanguagePrimitives.GenericComparer;
                                        global::System.Boolean n32 = this.isHalfStepField;
                                        global::System.Boolean n33 = obj.isHalfStepField;
                                        // Converting the flags to 0 or 1 and subtracting gives -1
                                        // when this is false and the other is true, 1 for the
                                        // reverse, and 0 when they match.
                                        int c34 = (n32 ? 1 : 0) - (n33 ? 1 : 0);
                                        if (c34 < 0)
                                          {return c34;}
                                        else
                                          {
                                            if (c34 > 0)
                                              {return c34;}
                                            else
                                              {
                                                global::System.Collections.IComparer comp14 = M.LanguagePrimitives.GenericComparer;
                                                // Once the integers, option and flag tie, ordering
                                                // is left to the nested stats type and then to the
                                                // description.
                                                int c35 = this.targetFinishStatsField.CompareTo((object)obj.targetFinishStatsField, comp14);
                                                if (c35 < 0)
                                                  {return c35;}
                                                else
                                                  {
                                                    if (c35 > 0)
                                                      {return c35;}
                                                    else
                                                      {
                                                        global::System.Collections.IComparer comp15 = M.LanguagePrimitives.GenericComparer;
                                                        // The description's result is returned unchanged, so
                                                        // callers should test its sign, not its exact value.
                                                        return this.descriptionField.CompareTo((object)obj.descriptionField, comp15);
                                                      }
                                                  }
                                              }
                                          }
                                      }
                                  }
                              }
                          }
                      }
                  }
              }
          }
      }
    
  /// <summary>
  /// Non-generic entry: null gives 1 through the typed overload, and an argument of another type
  /// throws InvalidCastException at the cast.
  /// </summary>
  public int CompareTo(object obj)
      {
        return this.CompareTo((Da.TimelineInstantProps)obj);
      }
    
    /// <summary>
    /// Structural comparison with the caller's comparer passed to the option and to both nested
    /// fields; the integers and the flag are compared directly.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
      {
        TimelineInstantProps that = (global::Da.TimelineInstantProps)obj;
        if (this == null)
          {
            if (((global::Da.TimelineInstantProps)obj) == null)
              {return 0;}
            else
              {return -1;}
          }
        else
          {
            if (((global::Da.TimelineInstantProps)obj) == null)
              {return 1;}
            else
              {
                int n24 = this.timelineEventIdxField;
                int n25 = that.timelineEventIdxField;
                int c26 = -(n24 < n25 ? 1 : 0) + (n24 > n25 ? 1 : 0);
                if (c26 < 0)
                  {return c26;}
                else
                  {
                    if (c26 > 0)
                      {return c26;}
                    else
                      {
                        int n27 = this.instantField;
                        int n28 = that.instantField;
                        int c29 = -(n27 < n28 ? 1 : 0) + (n27 > n28 ? 1 : 0);
                        if (c29 < 0)
                          {return c29;}
                        else
                          {
                            if (c29 > 0)
                              {return c29;}
                            else
                              {
                                // Unlike the typed overload, the option here is compared with the
                                // caller's comparer, which can change how present values order.
                                int c31 = this.lastSimEvtIdxField.CompareTo((object)that.lastSimEvtIdxField, comp);
                                if (c31 < 0)
                                  {return c31;}
                                else
                                  {
                                    if (c31 > 0)
                                      {return c31;}
                                    else
                                      {
                                        global::System.Boolean n32 = this.isHalfStepField;
                                        global::System.Boolean n33 = that.isHalfStepField;
                                        // Same flag ordering as the typed overload: false sorts
                                        // before true.
                                        int c34 = (n32 ? 1 : 0) - (n33 ? 1 : 0);
                                        if (c34 < 0)
                                          {return c34;}
                                        else
                                          {
                                            if (c34 > 0)
                                              {return c34;}
                                            else
                                              {
                                                int c35 = this.targetFinishStatsField.CompareTo((object)that.targetFinishStatsField, comp);
                                                if (c35 < 0)
                                                  {return c35;}
                                                else
                                                  {
                                                    if (c35 > 0)
                                                      {return c35;}
                                                    else
                                                      {
                                                        // The final tie-breaker is the description under the
                                                        // caller's comparer.
                                                        return this.descriptionField.CompareTo((object)that.descriptionField, comp);
                                                      }
                                                  }
                                              }
                                          }
                                      }
                                  }
                              }
                          }
                      }
                  }
              }
          }
      }
    
    /// <summary>
    /// Typed equality in field order, stopping at the first mismatch; two nulls count as equal.
    /// </summary>
    public bool Equals(Da.TimelineInstantProps obj)
      {
        if (this == null)
          {
            if (obj == null)
              {return true;}
            else
              {return false;}
          }
        else
          {
            if (obj == null)
              {return false;}
            else
              {
                if (this.timelineEventIdxField == obj.timelineEventIdxField)
                  {
                    if (this.instantField == obj.instantField)
                      {
                        // F# generic equality on the option: two empty options are equal, and two
                        // present options are equal only when their integers match.
                        if (M.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpValueOption<global::System.Int32>>(this.lastSimEvtIdxField, obj.lastSimEvtIdxField))
                          {
                            // Flags must match exactly; the half-step flag alone can distinguish
                            // otherwise identical instants.
                            if (this.isHalfStepField == obj.isHalfStepField)
                              {
                                if (this.targetFinishStatsField.Equals((object)obj.targetFinishStatsField))
                                  {return this.descriptionField.Equals((object)obj.descriptionField);}
                                else
                                  {return false;}
                              }
                            else
                              {return false;}
                          }
                        else
                          {return false;}
                      }
                    else
                      {return false;}
                  }
                else
                  {return false;}
              }
          }
      }
    
    /// <summary>
    /// Structural equality that passes the supplied comparer to the option and to both nested
    /// fields, with the same order and early exit as the typed version.
    /// </summary>
    public bool Equals(Da.TimelineInstantProps obj, global::System.Collections.IEqualityComparer comp)
      {
        if (this == null)
          {
            if (obj == null)
              {return true;}
            else
              {return false;}
          }
        else
          {
            if (obj == null)
              {return false;}
            else
              {
                if (this.timelineEventIdxField == obj.timelineEventIdxField)
                  {
                    if (this.instantField == obj.instantField)
                      {
                        // The option's structural Equals receives the comparer, so the same
                        // comparer decides equality for the option and for the nested fields.
                        if (this.lastSimEvtIdxField.Equals((object)obj.lastSimEvtIdxField, comp))
                          {
                            if (this.isHalfStepField == obj.isHalfStepField)
                              {
                                if (this.targetFinishStatsField.Equals(obj.targetFinishStatsField, comp))
                                  {return this.descriptionField.Equals(obj.descriptionField, comp);}
                                else
                                  {return false;}
                              }
                            else
                              {return false;}
                          }
                        else
                          {return false;}
                      }
                    else
                      {return false;}
                  }
                else
                  {return false;}
              }
          }
      }
    
    /// <summary>
    /// Untyped structural entry: null or another type gives false; otherwise the comparer-based
    /// typed Equals decides.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
      {
        TimelineInstantProps that = obj as global::Da.TimelineInstantProps;
        if (that != null)
          {return this.Equals(that, comp);}
        else
          {return false;}
      }
    
  /// <summary>
  /// Hash built with the same fold as the period record: start at 0, then for each field add its
  /// hash to the constant and the accumulator shifted left 6 and right 2.
  /// </summary>
  public int GetHashCode(global::System.Collections.IEqualityComparer comp)
      {
        if (this == null)
          {return 0;}
        else
          {
            // With the accumulator at 0, the first step is just the constant plus the
            // description's hash.
            int i10 = 0;
            global::System.Collections.IEqualityComparer comp9 = comp;
            // Fields are folded last to first, so the description enters first and the event index
            // last.
            i10 = -1640531527 + (this.descriptionField.GetHashCode(comp9) + (((i10 << 6) + (i10 >> 2))));
            i10 = -1640531527 + (this.targetFinishStatsField.GetHashCode(comp9) + (((i10 << 6) + (i10 >> 2))));
            // The flag contributes 1 or 0, so two instants that differ only in this flag get
            // different inputs to the remaining mixing steps.
            i10 = -1640531527 + ((this.isHalfStepField ? 1 : 0) + (((i10 << 6) + (i10 >> 2))));
            // The option hashes through its structural GetHashCode with the caller's comparer,
            // consistent with the comparer-based Equals above.
            i10 = -1640531527 + (this.lastSimEvtIdxField.GetHashCode(comp9) + (((i10 << 6) + (i10 >> 2))));
            i10 = -1640531527 + (this.instantField + (((i10 << 6) + (i10 >> 2))));
            // The event index is mixed in last, and the accumulator is returned as is.
            i10 = -1640531527 + (this.timelineEventIdxField + (((i10 << 6) + (i10 >> 2))));
            return i10;
          }
      }
  
  }

}
