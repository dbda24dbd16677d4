/*
 * Supplies ordering, equality and hashing for ActivityConstraint and ExternalRelationship, plus
 * equality for TimeConversionFactors. Constraint methods first separate cases by their integer
 * tag, then compare the single payload of that case. Relationship comparison walks a fixed chain
 * of fields split across three helpers, and each helper moves to the next only when every earlier
 * field ties. Methods that take an IComparer or IEqualityComparer pass it into their non-DateTime
 * comparisons, while their partners use F#'s generic comparer or its equivalence-relation
 * equality. Every method except CombineHash takes a trailing unit argument that it never reads,
 * and internal callers pass null for it.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using Drarotro;

namespace App
{
    internal static class ConstraintComparers
    {
        /// <summary>
        /// Mixes a value into a running seed as constant + hash + (seed &lt;&lt; 6) + (seed
        /// &gt;&gt; 2). For seed 1 this adds 64 + 0, and for seed 5 it adds 320 + 1. In the default
        /// unchecked context the additions wrap around on overflow, which does no harm to a hash.
        /// </summary>
        private static int CombineHash(int hash, int seed)
        {
            return -1640531527 + (hash + ((seed << 6) + (seed >> 2)));
        }

        /// <summary>
        /// Orders constraints by case tag first, so a lower tag sorts earlier whatever its payload.
        /// For example, tags 2 and 5 give 2 - 5 = -3. Only equal tags reach the payload comparison.
        /// Both arguments must be non-null because _tag is read directly.
        /// </summary>
        internal static int CompareConstraints(ActivityConstraint _this, ActivityConstraint obj, Unit unitVar)
        {
            int thisTag = _this._tag;
            int objTag = obj._tag;
            if (thisTag != objTag)
            {
                // The result is the raw tag difference, not clamped to -1, 0 or 1, so callers
                // should test only its sign.
                return thisTag - objTag;
            }
            // Only the EarlyDate and LateDate payloads use this comparer; they go through F#
            // generic comparison rather than DateTime.Compare.
            IComparer comparer = LanguagePrimitives.GenericComparer;
            switch (_this.Tag)
            {
                // Cases 1 to 4 carry DateTime items compared by tick count, and DateTime.Compare
                // ignores DateTime.Kind.
                case 1:
                    return DateTime.Compare(((ActivityConstraint.StartOn)_this).item, ((ActivityConstraint.StartOn)obj).item);
                case 2:
                    return DateTime.Compare(((ActivityConstraint.FinishOn)_this).item, ((ActivityConstraint.FinishOn)obj).item);
                case 3:
                    return DateTime.Compare(((ActivityConstraint.MandatoryStart)_this).item, ((ActivityConstraint.MandatoryStart)obj).item);
                case 4:
                    return DateTime.Compare(((ActivityConstraint.MandatoryFinish)_this).item, ((ActivityConstraint.MandatoryFinish)obj).item);
                case 5:
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comparer, ((ActivityConstraint.EarlyDate)_this).item, ((ActivityConstraint.EarlyDate)obj).item);
                case 6:
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comparer, ((ActivityConstraint.LateDate)_this).item, ((ActivityConstraint.LateDate)obj).item);
                // For tags outside 1 to 6 no payload is compared, so two such constraints with the
                // same tag order as equal.
                default:
                    return 0;
            }
        }
        
        /// <summary>
        /// Uses the same tag-then-payload ordering as CompareConstraints, but the EarlyDate and
        /// LateDate payloads go through the caller's comparer. The DateTime cases do not use it.
        /// </summary>
        internal static int CompareConstraintsWith(IComparer comp, ActivityConstraint _this, ActivityConstraint objTemp, Unit unitVar)
        {
            int thisTag = _this._tag;
            int objTag = objTemp._tag;
            if (thisTag != objTag)
            {
                return thisTag - objTag;
            }
            switch (_this.Tag)
            {
                case 1:
                    return DateTime.Compare(((ActivityConstraint.StartOn)_this).item, ((ActivityConstraint.StartOn)objTemp).item);
                case 2:
                    return DateTime.Compare(((ActivityConstraint.FinishOn)_this).item, ((ActivityConstraint.FinishOn)objTemp).item);
                case 3:
                    return DateTime.Compare(((ActivityConstraint.MandatoryStart)_this).item, ((ActivityConstraint.MandatoryStart)objTemp).item);
                case 4:
                    return DateTime.Compare(((ActivityConstraint.MandatoryFinish)_this).item, ((ActivityConstraint.MandatoryFinish)objTemp).item);
                case 5:
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, ((ActivityConstraint.EarlyDate)_this).item, ((ActivityConstraint.EarlyDate)objTemp).item);
                case 6:
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, ((ActivityConstraint.LateDate)_this).item, ((ActivityConstraint.LateDate)objTemp).item);
                default:
                    return 0;
            }
        }
        
        /// <summary>
        /// Hashes the payload with comp and uses the case tag as the seed, so equal payloads under
        /// different cases usually hash apart. Seed 1 adds 64 and seed 2 adds 128.
        /// </summary>
        internal static int HashConstraint(IEqualityComparer comp, ActivityConstraint _this, Unit unitVar)
        {
            switch (_this.Tag)
            {
                case 1:
                    return CombineHash(LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, ((ActivityConstraint.StartOn)_this).item), 1);
                case 2:
                    return CombineHash(LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, ((ActivityConstraint.FinishOn)_this).item), 2);
                case 3:
                    return CombineHash(LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, ((ActivityConstraint.MandatoryStart)_this).item), 3);
                case 4:
                    return CombineHash(LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, ((ActivityConstraint.MandatoryFinish)_this).item), 4);
                case 5:
                    return CombineHash(LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, ((ActivityConstraint.EarlyDate)_this).item), 5);
                case 6:
                    return CombineHash(LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, ((ActivityConstraint.LateDate)_this).item), 6);
                // Cases without a compared payload hash to their tag alone. This matches the
                // equality methods, which treat any two constraints sharing such a tag as equal.
                default:
                    return _this._tag;
            }
        }
        
        /// <summary>
        /// Equality that uses the caller's comparer for EarlyDate and LateDate. Unlike
        /// EqualsConstraint, it reads obj._tag directly, so obj must be non-null.
        /// </summary>
        internal static bool EqualsConstraintWith(ActivityConstraint _this, ActivityConstraint obj, IEqualityComparer comp, Unit unitVar)
        {
            if (_this._tag != obj._tag)
            {
                return false;
            }
            switch (_this.Tag)
            {
                case 1:
                    // DateTime.Equals compares ticks only, which agrees with DateTime.Compare
                    // returning 0 in the ordering methods.
                    return DateTime.Equals(((ActivityConstraint.StartOn)_this).item, ((ActivityConstraint.StartOn)obj).item);
                case 2:
                    return DateTime.Equals(((ActivityConstraint.FinishOn)_this).item, ((ActivityConstraint.FinishOn)obj).item);
                case 3:
                    return DateTime.Equals(((ActivityConstraint.MandatoryStart)_this).item, ((ActivityConstraint.MandatoryStart)obj).item);
                case 4:
                    return DateTime.Equals(((ActivityConstraint.MandatoryFinish)_this).item, ((ActivityConstraint.MandatoryFinish)obj).item);
                case 5:
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((ActivityConstraint.EarlyDate)_this).item, ((ActivityConstraint.EarlyDate)obj).item);
                case 6:
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((ActivityConstraint.LateDate)_this).item, ((ActivityConstraint.LateDate)obj).item);
                default:
                    return true;
            }
        }
        
        /// <summary>
        /// A null obj yields false instead of throwing, but _this itself must be non-null.
        /// EarlyDate and LateDate use F#'s equivalence-relation equality, in which NaN equals NaN.
        /// </summary>
        internal static bool EqualsConstraint(ActivityConstraint _this, ActivityConstraint obj, Unit unitVar)
        {
            if (obj == null || _this._tag != obj._tag)
            {
                return false;
            }
            switch (_this.Tag)
            {
                case 1:
                    return DateTime.Equals(((ActivityConstraint.StartOn)_this).item, ((ActivityConstraint.StartOn)obj).item);
                case 2:
                    return DateTime.Equals(((ActivityConstraint.FinishOn)_this).item, ((ActivityConstraint.FinishOn)obj).item);
                case 3:
                    return DateTime.Equals(((ActivityConstraint.MandatoryStart)_this).item, ((ActivityConstraint.MandatoryStart)obj).item);
                case 4:
                    return DateTime.Equals(((ActivityConstraint.MandatoryFinish)_this).item, ((ActivityConstraint.MandatoryFinish)obj).item);
                case 5:
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(((ActivityConstraint.EarlyDate)_this).item, ((ActivityConstraint.EarlyDate)obj).item);
                case 6:
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(((ActivityConstraint.LateDate)_this).item, ((ActivityConstraint.LateDate)obj).item);
                default:
                    return true;
            }
        }
        
        /// <summary>
        /// Last link of the relationship ordering: RelationshipType, LateStart, LateFinish, then
        /// Lag. The form (a &gt; b ? 1 : 0) - (a &lt; b ? 1 : 0) gives -1, 0 or 1 without
        /// subtracting the values, so large values cannot overflow. For example, Lag 3 against 7
        /// gives 0 - 1 = -1.
        /// </summary>
        internal static int CompareRelationshipTypeAndDates(ExternalRelationship _this, ExternalRelationship obj, Unit unitVar)
        {
            IComparer comparer = LanguagePrimitives.GenericComparer;
            int result = (_this.RelationshipType > obj.RelationshipType ? 1 : 0) - (_this.RelationshipType < obj.RelationshipType ? 1 : 0);
            if (result != 0)
            {
                return result;
            }
            // LateStart and LateFinish supply a CompareTo that takes an IComparer, and here it
            // gets F#'s generic comparer.
            result = _this.LateStart.CompareTo(obj.LateStart, comparer);
            if (result != 0)
            {
                return result;
            }
            result = _this.LateFinish.CompareTo(obj.LateFinish, comparer);
            if (result != 0)
            {
                return result;
            }
            return (_this.Lag > obj.Lag ? 1 : 0) - (_this.Lag < obj.Lag ? 1 : 0);
        }
        
        /// <summary>
        /// Middle link of the chain: PlannedFinish, EarlyStart, EarlyFinish and Duration, then it
        /// hands off to CompareRelationshipTypeAndDates for the remaining keys.
        /// </summary>
        internal static int CompareRelationshipDates(ExternalRelationship _this, ExternalRelationship obj, Unit unitVar)
        {
            IComparer comparer = LanguagePrimitives.GenericComparer;
            int result = _this.PlannedFinish.CompareTo(obj.PlannedFinish, comparer);
            if (result != 0)
            {
                return result;
            }
            result = _this.EarlyStart.CompareTo(obj.EarlyStart, comparer);
            if (result != 0)
            {
                return result;
            }
            result = _this.EarlyFinish.CompareTo(obj.EarlyFinish, comparer);
            if (result != 0)
            {
                return result;
            }
            result = _this.Duration.CompareTo(obj.Duration, comparer);
            if (result != 0)
            {
                return result;
            }
            return CompareRelationshipTypeAndDates(_this, obj, null);
        }
        
        /// <summary>
        /// Entry point of the full ordering: ProjectCode and ActivityCode ordinally (a null string
        /// sorts before any non-null one), then ActivityType, PlannedStart and the date chain. Id
        /// takes no part, so two relationships that differ only in Id compare as 0, while
        /// EqualsRelationship and HashRelationship still tell them apart.
        /// </summary>
        internal static int CompareRelationships(ExternalRelationship _this, ExternalRelationship obj, Unit unitVar)
        {
            IComparer comparer = LanguagePrimitives.GenericComparer;
            // Ordinal comparison uses UTF-16 code unit values, so culture and casing rules do not
            // apply; for example "B" sorts before "a".
            int result = string.CompareOrdinal(_this.ProjectCode, obj.ProjectCode);
            if (result != 0)
            {
                return result;
            }
            result = string.CompareOrdinal(_this.ActivityCode, obj.ActivityCode);
            if (result != 0)
            {
                return result;
            }
            result = (_this.ActivityType > obj.ActivityType ? 1 : 0) - (_this.ActivityType < obj.ActivityType ? 1 : 0);
            if (result != 0)
            {
                return result;
            }
            result = _this.PlannedStart.CompareTo(obj.PlannedStart, comparer);
            if (result != 0)
            {
                return result;
            }
            return CompareRelationshipDates(_this, obj, null);
        }
        
        /// <summary>
        /// Comparer-aware tail of the chain. A positive n from the Duration step is returned as is,
        /// and an n of 0 falls through to RelationshipType, LateStart, LateFinish and Lag. A
        /// negative n never arrives, because CompareRelationshipDatesWith returns it first.
        /// </summary>
        internal static int CompareRelationshipTail(IComparer comp, ExternalRelationship _this, ExternalRelationship objTemp, int n, Unit unitVar)
        {
            if (n > 0)
            {
                return n;
            }
            int result = (_this.RelationshipType > objTemp.RelationshipType ? 1 : 0) - (_this.RelationshipType < objTemp.RelationshipType ? 1 : 0);
            if (result != 0)
            {
                return result;
            }
            result = _this.LateStart.CompareTo(objTemp.LateStart, comp);
            if (result != 0)
            {
                return result;
            }
            result = _this.LateFinish.CompareTo(objTemp.LateFinish, comp);
            if (result != 0)
            {
                return result;
            }
            return (_this.Lag > objTemp.Lag ? 1 : 0) - (_this.Lag < objTemp.Lag ? 1 : 0);
        }
        
        /// <summary>
        /// Comparer-aware counterpart of CompareRelationshipDates. The Duration result is split by
        /// sign: a negative one is returned here, and any other goes to CompareRelationshipTail.
        /// That method returns a positive one and continues on zero, which gives the same outcome
        /// as a plain non-zero check.
        /// </summary>
        internal static int CompareRelationshipDatesWith(IComparer comp, ExternalRelationship _this, ExternalRelationship objTemp, Unit unitVar)
        {
            int result = _this.PlannedFinish.CompareTo(objTemp.PlannedFinish, comp);
            if (result != 0)
            {
                return result;
            }
            result = _this.EarlyStart.CompareTo(objTemp.EarlyStart, comp);
            if (result != 0)
            {
                return result;
            }
            result = _this.EarlyFinish.CompareTo(objTemp.EarlyFinish, comp);
            if (result != 0)
            {
                return result;
            }
            result = _this.Duration.CompareTo(objTemp.Duration, comp);
            if (result < 0)
            {
                return result;
            }
            return CompareRelationshipTail(comp, _this, objTemp, result, null);
        }
        
        /// <summary>
        /// Uses the same key order as CompareRelationships, with comp passed to PlannedStart and
        /// every later date and duration comparison. The string and type fields do not use comp.
        /// </summary>
        internal static int CompareRelationshipsWith(IComparer comp, ExternalRelationship _this, ExternalRelationship objTemp, Unit unitVar)
        {
            int result = string.CompareOrdinal(_this.ProjectCode, objTemp.ProjectCode);
            if (result != 0)
            {
                return result;
            }
            result = string.CompareOrdinal(_this.ActivityCode, objTemp.ActivityCode);
            if (result != 0)
            {
                return result;
            }
            result = (_this.ActivityType > objTemp.ActivityType ? 1 : 0) - (_this.ActivityType < objTemp.ActivityType ? 1 : 0);
            if (result != 0)
            {
                return result;
            }
            result = _this.PlannedStart.CompareTo(objTemp.PlannedStart, comp);
            if (result != 0)
            {
                return result;
            }
            return CompareRelationshipDatesWith(comp, _this, objTemp, null);
        }
        
        /// <summary>
        /// Folds all thirteen fields in reverse key order, Lag first and Id last, each time passing
        /// the running hash as the seed. Starting from 0, the first step gives constant + Lag. A
        /// null code contributes 0. Id is included, as in the equality methods, so equal
        /// relationships hash equally. String hashes ignore comp, which matches the ordinal
        /// string.Equals used for equality.
        /// </summary>
        internal static int HashRelationship(IEqualityComparer comp, ExternalRelationship _this, Unit unitVar)
        {
            int hash = 0;
            hash = CombineHash(_this.Lag, hash);
            hash = CombineHash(_this.LateFinish.GetHashCode(comp), hash);
            hash = CombineHash(_this.LateStart.GetHashCode(comp), hash);
            hash = CombineHash((int)_this.RelationshipType, hash);
            hash = CombineHash(_this.Duration.GetHashCode(comp), hash);
            hash = CombineHash(_this.EarlyFinish.GetHashCode(comp), hash);
            hash = CombineHash(_this.EarlyStart.GetHashCode(comp), hash);
            hash = CombineHash(_this.PlannedFinish.GetHashCode(comp), hash);
            hash = CombineHash(_this.PlannedStart.GetHashCode(comp), hash);
            hash = CombineHash((int)_this.ActivityType, hash);
            hash = CombineHash(_this.ActivityCode == null ? 0 : _this.ActivityCode.GetHashCode(), hash);
            hash = CombineHash(_this.ProjectCode == null ? 0 : _this.ProjectCode.GetHashCode(), hash);
            hash = CombineHash(_this.Id, hash);
            return hash;
        }
        
        /// <summary>
        /// Compares the fields in declared order and stops at the first mismatch, checking Id and
        /// the strings before the comparer-based fields. obj must be non-null.
        /// </summary>
        internal static bool EqualsRelationshipWith(ExternalRelationship _this, ExternalRelationship obj, IEqualityComparer comp, Unit unitVar)
        {
            return _this.Id == obj.Id
                && string.Equals(_this.ProjectCode, obj.ProjectCode)
                && string.Equals(_this.ActivityCode, obj.ActivityCode)
                && _this.ActivityType == obj.ActivityType
                && _this.PlannedStart.Equals(obj.PlannedStart, comp)
                && _this.PlannedFinish.Equals(obj.PlannedFinish, comp)
                && _this.EarlyStart.Equals(obj.EarlyStart, comp)
                && _this.EarlyFinish.Equals(obj.EarlyFinish, comp)
                && _this.Duration.Equals(obj.Duration, comp)
                && _this.RelationshipType == obj.RelationshipType
                && _this.LateStart.Equals(obj.LateStart, comp)
                && _this.LateFinish.Equals(obj.LateFinish, comp)
                && _this.Lag == obj.Lag;
        }
        
        /// <summary>
        /// Checks the same field sequence without a caller's comparer. The date and duration fields
        /// use F#'s equivalence-relation equality, in which NaN equals NaN.
        /// </summary>
        internal static bool EqualsRelationship(ExternalRelationship _this, ExternalRelationship obj, Unit unitVar)
        {
            return _this.Id == obj.Id
                && string.Equals(_this.ProjectCode, obj.ProjectCode)
                && string.Equals(_this.ActivityCode, obj.ActivityCode)
                && _this.ActivityType == obj.ActivityType
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_this.PlannedStart, obj.PlannedStart)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_this.PlannedFinish, obj.PlannedFinish)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_this.EarlyStart, obj.EarlyStart)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_this.EarlyFinish, obj.EarlyFinish)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_this.Duration, obj.Duration)
                && _this.RelationshipType == obj.RelationshipType
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_this.LateStart, obj.LateStart)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_this.LateFinish, obj.LateFinish)
                && _this.Lag == obj.Lag;
        }
        
        /// <summary>
        /// All four hour ratios must be equal under their own Equals, and the check stops at the
        /// first one that differs. obj must be non-null.
        /// </summary>
        internal static bool EqualsConversionFactors(TimeConversionFactors _this, TimeConversionFactors obj, Unit unitVar)
        {
            return _this.HoursPerDay.Equals(obj.HoursPerDay)
                && _this.HoursPerWeek.Equals(obj.HoursPerWeek)
                && _this.HoursPerMonth.Equals(obj.HoursPerMonth)
                && _this.HoursPerYear.Equals(obj.HoursPerYear);
        }
    }
}
