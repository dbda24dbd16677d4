/*
 * Pairs a schedule revision event with the properties of its target and lays them out as a flat
 * row of numbered columns. Integer columns are chosen by matching on the revision case, and text
 * columns by matching on the target case. A case that a column doesn't cover gives int.MinValue,
 * false or null. The one exception is a structure revision whose target isn't a structure change,
 * which throws. The class also has structural equality, hashing, ordering and %+A printing, all
 * built from the same two fields, so instances can be compared, sorted and used as keys by value.
 */
namespace Da
{
    using Microsoft.FSharp.Core;
    using System;
    using System.Collections;

#nullable enable

    /// <summary>
    /// Immutable: both fields are set once in the constructor, and every column is computed again
    /// on each read from those two fields, so the columns always agree with them.
    /// </summary>
    [Serializable]
    public sealed class ScheduleRevisionProps : IEquatable<ScheduleRevisionProps>, IStructuralEquatable, IComparable<ScheduleRevisionProps>, IComparable, IStructuralComparable
    {
        public AnnotatedSyntheticEvent revision { get; }

        public RevisionTargetProps targetProps { get; }

        /// <summary>
        /// The revision case and the targetProps case are expected to match. Columns 0 to 3 throw
        /// when a structure revision comes with any target other than StructureChange.
        /// </summary>
        public ScheduleRevisionProps(AnnotatedSyntheticEvent revision, RevisionTargetProps targetProps)
        {
            this.revision = revision;
            this.targetProps = targetProps;
        }

        // Column 0,1
        public int Column0
        {
            get
            {
                // Column0 holds the added activity count for structure revisions, the activity
                // count after the edit for calendar edits, and the before float for the other
                // listed revisions. int.MinValue marks a revision with no value here, so readers
                // must treat it as empty rather than as a number.
                return revision switch
                {
                    // Structure
                    AnnotatedSyntheticEvent.AnnotatedStructureChanged or AnnotatedSyntheticEvent.AnnotatedStructureInverted
                        => targetProps is RevisionTargetProps.StructureChange s ? s.item.numAddedActs : throw new Exception("impossible"),

                    // Calendar
                    AnnotatedSyntheticEvent.AnnotatedCalendarEdited r       => r.item.numActivitiesAfter,
                    AnnotatedSyntheticEvent.AnnotatedCalendarReassigned r   => r.item.beforeFloat,

                    // Activity single change
                    AnnotatedSyntheticEvent.AnnotatedActivityTypeChanged r  => r.item.beforeFloat,
                    AnnotatedSyntheticEvent.AnnotatedConstraintChanged r    => r.item.beforeFloat,
                    AnnotatedSyntheticEvent.AnnotatedActualStartImproperlyChanged r  => r.item.beforeFloat,
                    AnnotatedSyntheticEvent.AnnotatedActualFinishImproperlyChanged r => r.item.beforeFloat,
                    AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged r       => r.item.beforeFloat,
                    AnnotatedSyntheticEvent.AnnotatedSuspendResumeChanged r          => r.item.beforeFloat,
                    AnnotatedSyntheticEvent.AnnotatedActivityWbsNodeChanged r        => r.item.beforeFloat,
                    AnnotatedSyntheticEvent.AnnotatedActivityNameChanged r           => r.item.beforeFloat,
                    AnnotatedSyntheticEvent.AnnotatedActivityExternalEarlyStartChanged r
                                                                                     => r.item.beforeFloat,
                    AnnotatedSyntheticEvent.AnnotatedActivityExternalPredecessorModified r
                                                                                     => r.item.beforeFloat,

                    // Rel
                    AnnotatedSyntheticEvent.AnnotatedLagChanged r           => r.item.beforeFloat,

                    _ => int.MinValue
                };
            }
        }

        public int Column1
        {
            get
            {
                // Mirrors Column0 with removed activities and after floats, so columns 0 and 1
                // read as a before/after pair. AnnotatedCalendarEdited has no counterpart here and
                // falls to int.MinValue.
                return revision switch
                {
                    // Structure
                    AnnotatedSyntheticEvent.AnnotatedStructureChanged or AnnotatedSyntheticEvent.AnnotatedStructureInverted
                        => targetProps is RevisionTargetProps.StructureChange s ? s.item.numRemovedActs : throw new Exception("impossible"),

                    // Calendar
                    AnnotatedSyntheticEvent.AnnotatedCalendarReassigned r   => r.item.afterFloat,

                    // Activity single change
                    AnnotatedSyntheticEvent.AnnotatedActivityTypeChanged r  => r.item.afterFloat,
                    AnnotatedSyntheticEvent.AnnotatedConstraintChanged r    => r.item.afterFloat,
                    AnnotatedSyntheticEvent.AnnotatedActualStartImproperlyChanged r  => r.item.afterFloat,
                    AnnotatedSyntheticEvent.AnnotatedActualFinishImproperlyChanged r => r.item.afterFloat,
                    AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged r       => r.item.afterFloat,
                    AnnotatedSyntheticEvent.AnnotatedSuspendResumeChanged r          => r.item.afterFloat,
                    AnnotatedSyntheticEvent.AnnotatedActivityWbsNodeChanged r        => r.item.afterFloat,
                    AnnotatedSyntheticEvent.AnnotatedActivityNameChanged r           => r.item.afterFloat,
                    AnnotatedSyntheticEvent.AnnotatedActivityExternalEarlyStartChanged r
                                                                                     => r.item.afterFloat,
                    AnnotatedSyntheticEvent.AnnotatedActivityExternalPredecessorModified r
                                                                                     => r.item.afterFloat,

                    // Rel
                    AnnotatedSyntheticEvent.AnnotatedLagChanged r           => r.item.afterFloat,

                    _ => int.MinValue
                };
            }
        }

        // Column 2,3
        public int Column2
        {
            get
            {
                // Besides the added relationship count for structure revisions, this column holds
                // a signed change computed as after minus before. For example, a remaining
                // duration going from 10 to 15 gives 5, and a lag going from 4 to 1 gives -3. A
                // change of 0 is a real value, distinct from the int.MinValue sentinel.
                return revision switch
                {
                    // Structure
                    AnnotatedSyntheticEvent.AnnotatedStructureChanged or AnnotatedSyntheticEvent.AnnotatedStructureInverted
                        => targetProps is RevisionTargetProps.StructureChange s ? s.item.numAddedRels : throw new Exception("impossible"),

                    // Activity single change
                    AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged r
                        => r.item.@event.afterRemDur - r.item.@event.beforeRemDur,

                    // Rel
                    AnnotatedSyntheticEvent.AnnotatedLagChanged r
                        => r.item.@event.afterLag - r.item.@event.beforeLag,

                    _ => int.MinValue
                };
            }
        }

        public int Column3
        {
            get
            {
                // Only structure revisions fill this column, with the removed relationship count;
                // every other revision gives int.MinValue.
                return revision switch
                {
                    // Structure
                    AnnotatedSyntheticEvent.AnnotatedStructureChanged or AnnotatedSyntheticEvent.AnnotatedStructureInverted
                        => targetProps is RevisionTargetProps.StructureChange s ? s.item.numRemovedRels : throw new Exception("impossible"),

                    _ => int.MinValue
                };
            }
        }

        // Column 4,5
        public int Column4
        {
            get
            {
                // Columns 4 and 5 carry the float before and after a structure revision. They read
                // it from the revision itself rather than from targetProps, so unlike columns 0 to
                // 3 they never throw.
                return revision switch
                {
                    AnnotatedSyntheticEvent.AnnotatedStructureChanged r      => r.item.beforeFloat,
                    AnnotatedSyntheticEvent.AnnotatedStructureInverted r     => r.item.beforeFloat,

                    _ => int.MinValue
                };
            }
        }

        public int Column5
        {
            get
            {
                return revision switch
                {
                    AnnotatedSyntheticEvent.AnnotatedStructureChanged r      => r.item.afterFloat,
                    AnnotatedSyntheticEvent.AnnotatedStructureInverted r     => r.item.afterFloat,

                    _ => int.MinValue
                };
            }
        }

        // Column 6
        public bool Flag
        {
            get
            {
                // True only for a WBS node that was removed, where isAdded is false. An added node
                // and any other revision both give false, so false alone doesn't tell which case
                // it was.
                return revision switch
                {
                    AnnotatedSyntheticEvent.AnnotatedWbsNodeAddedOrRemoved r => !r.item.isAdded,

                    _ => default
                };
            }
        }

        // Column 7
        public string? Code
        {
            get
            {
                // Text columns switch on the target instead of the revision. Calendar and
                // SchedulingOptions targets have a name but no code here, so they show null in
                // this column while Name is filled.
                return targetProps switch
                {
                    RevisionTargetProps.Activity x => x.item.code,
                    RevisionTargetProps.ActivityWithExternal x => x.item.code,

                    RevisionTargetProps.WbsNode x => x.item.code,
                    
                    _ => null
                };                
            }
        }

        // Column 8
        public string? Name
        {
            get
            {
                // Relationship targets give null here; their activity names come through PredName
                // and SuccName instead.
                return targetProps switch
                {
                    RevisionTargetProps.Activity x       => x.item.name,
                    RevisionTargetProps.ActivityWithExternal x => x.item.name,
            
                    RevisionTargetProps.WbsNode x        => x.item.name,
                    RevisionTargetProps.Calendar x       => x.item.name,
                    RevisionTargetProps.SchedulingOptions x => x.item.name,
                    
                    _ => null
                };                
            }
        }

        // Column 9
        public string? PredCode
        {
            get
            {
                RevisionTargetProps x = this.targetProps;
                // Columns 9 to 13 are filled only for Relationship and ActivityWithExternal
                // targets, which both carry predecessor, successor and relationship type fields;
                // every other target gives null.
                return x switch
                {
                    RevisionTargetProps.Relationship y => y.item.predCode,
                    RevisionTargetProps.ActivityWithExternal y => y.item.predCode,

                    _ => null
                };                
            }
        }

        // Column 10
        public string? PredName
        {
            get
            {
                RevisionTargetProps x = this.targetProps;
                return x switch
                {
                    RevisionTargetProps.Relationship y => y.item.predName,
                    RevisionTargetProps.ActivityWithExternal y => y.item.predName,

                    _ => null
                };                
            }
        }

        // Column 11
        public string? SuccCode
        {
            get
            {
                RevisionTargetProps x = this.targetProps;
                return x switch
                {
                    RevisionTargetProps.Relationship y => y.item.succCode,
                    RevisionTargetProps.ActivityWithExternal y => y.item.succCode,

                    _ => null
                };                
            }
        }

        // Column 12
        public string? SuccName
        {
            get
            {
                RevisionTargetProps x = this.targetProps;
                return x switch
                {
                    RevisionTargetProps.Relationship y => y.item.succName,
                    RevisionTargetProps.ActivityWithExternal y => y.item.succName,

                    _ => null
                };                
            }
        }

        // Column 13
        public string? RelType
        {
            get
            {
                RevisionTargetProps x = this.targetProps;
                return x switch
                {
                    RevisionTargetProps.Relationship y => y.item.relType,
                    RevisionTargetProps.ActivityWithExternal y => y.item.relType,

                    _ => null
                };                
            }
        }

        public override string ToString()
        {
            // Formats with the F# %+A specifier, which prints the object structurally with both
            // fields rather than just its type name.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ScheduleRevisionProps, string>>(
                new PrintfFormat<FSharpFunc<ScheduleRevisionProps, string>, Unit, string, string, ScheduleRevisionProps>("%+A")).Invoke(this);
        }

        public int CompareTo(ScheduleRevisionProps? obj)
        {
            // A null argument counts as smaller, so any instance sorts after null.
            if (obj == null)
            {
                return 1;
            }
            // Orders lexicographically through the F# generic comparer: revision decides, and
            // targetProps is compared only to break a tie.
            int result = revision.CompareTo(obj.revision, LanguagePrimitives.GenericComparer);
            if (result != 0)
            {
                return result;
            }
            return targetProps.CompareTo(obj.targetProps, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object? obj)
        {
            // A non-null argument of another type makes this cast throw InvalidCastException
            // instead of returning a result.
            return CompareTo((ScheduleRevisionProps?)obj);
        }

        public int CompareTo(object? obj, IComparer comp)
        {
            var other = (ScheduleRevisionProps?)obj;
            if (other == null)
            {
                return 1;
            }
            // Same order as the typed CompareTo, but the caller's comparer is passed down to both
            // fields, so the caller controls how the nested values compare.
            int result = revision.CompareTo(other.revision, comp);
            if (result != 0)
            {
                return result;
            }
            return targetProps.CompareTo(other.targetProps, comp);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            // Folds targetProps first and revision second. Each step adds the field's hash to a
            // shifted mix of the running value, so swapping these two lines changes the resulting
            // hashes. Both fields feed the hash just as both feed Equals, which keeps equal
            // instances at equal hashes.
            hash = -1640531527 + (targetProps.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (revision.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            // Routes through the comparer-taking overload with the F# generic equality comparer,
            // so both hash overloads share one path.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(ScheduleRevisionProps? obj, IEqualityComparer comp)
        {
            // Short-circuits: targetProps is compared only when the revisions are equal, and a
            // null argument is never equal.
            return (obj != null) && revision.Equals(obj.revision, comp) && targetProps.Equals(obj.targetProps, comp);
        }

        public bool Equals(object? obj, IEqualityComparer comp)
        {
            // Any other type, including null, gives false rather than throwing, unlike
            // CompareTo(object).
            if (obj is ScheduleRevisionProps x)
            {
                return this.Equals(x, comp);
            }
            return false;
        }

        public bool Equals(ScheduleRevisionProps? obj)
        {
            // Compares each field with its own Equals rather than with a supplied comparer.
            return (this != null) && (obj != null) && (this.revision.Equals(obj.revision)) && (this.targetProps.Equals(obj.targetProps));
        }

        public override bool Equals(object? obj)
        {
            if(obj is ScheduleRevisionProps x)
            {
                // Delegates to the typed Equals, so the typed and object overloads give the same
                // answer.
                return this.Equals(x);
            }
            return false;
        }
    }
}
