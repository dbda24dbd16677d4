/*
 * Compares two schedules field by field and reports the first difference as a text message.
 * areSchedulesEqual walks the parts of a schedule in a fixed order and hands each pair of elements
 * to the smaller are*Equal helpers. At the first mismatch it throws an Exception carrying a
 * message, and a single catch turns that message into an EqualityResult.NotEqual; if every check
 * passes it returns the shared EqualityResult.Equal. EqualityResult is a two-case result type with
 * equality, hashing and ordering over its case and message. Arrays are compared position by
 * position, so order matters everywhere, and most non-primitive fields go through the F# generic
 * equality comparer.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Drarotro
{
    public static partial class Equality
    {
        /// <summary>
        /// Either the single Equal case or a NotEqual case carrying a message. The constructor is
        /// internal, so only types in this assembly can derive; every method below treats anything
        /// that is not NotEqual as Equal.
        /// </summary>
        [Serializable]
        public abstract class EqualityResult : IComparable, IComparable<EqualityResult>, IEquatable<EqualityResult>, IStructuralComparable, IStructuralEquatable
        {
            /// <summary>
            /// Equal case with no data; all Equal results share the one instance held in
            /// _unique_Equal.
            /// </summary>
            [Serializable]
            internal class _Equal : EqualityResult
            {
                internal _Equal()
                {
                }
            }

            /// <summary>
            /// NotEqual case, holding the message that describes the first mismatch found.
            /// </summary>
            [Serializable]
            public class NotEqual : EqualityResult
            {
                /// <summary>
                /// The message, read directly by the comparison and hashing methods and exposed
                /// through Item. It may be null if NewNotEqual was given null; string.Equals,
                /// string.CompareOrdinal and the hash code below all accept a null message.
                /// </summary>
                internal readonly string item;

                internal NotEqual(string item)
                {
                    this.item = item;
                }

                public string Item { get => item; }
            }

            /// <summary>
            /// Shared Equal instance returned by the Equal property. IsEqual tests the runtime type
            /// rather than this reference, so any _Equal instance counts as Equal.
            /// </summary>
            internal static readonly EqualityResult _unique_Equal = new EqualityResult._Equal();

            internal EqualityResult()
            {
            }

            public static EqualityResult Equal { get => EqualityResult._unique_Equal; }

            public bool IsEqual { get => this is EqualityResult._Equal; }

            public static EqualityResult NewNotEqual(string item) => new EqualityResult.NotEqual(item: item);

            public bool IsNotEqual { get => this is EqualityResult.NotEqual; }

            /// <summary>
            /// 0 for Equal and 1 for NotEqual. The ordering and equality methods recompute this
            /// same value to decide the cases before they compare messages.
            /// </summary>
            public int Tag { get => this is EqualityResult.NotEqual ? 1 : 0; }

            /// <summary>
            /// Formats through F# printf "%+A", so the text shows the case name and, for NotEqual,
            /// its message.
            /// </summary>
            public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<EqualityResult, string>>(new PrintfFormat<FSharpFunc<EqualityResult, string>, Microsoft.FSharp.Core.Unit, string, string, EqualityResult>("%+A"))
.Invoke(this);

            /// <summary>
            /// Ordering is null first, then Equal, then NotEqual, and two NotEqual values are
            /// ordered by an ordinal comparison of their messages. For example, this Equal (tag 0)
            /// against obj NotEqual (tag 1) gives 0 - 1 = -1, while NotEqual "a" against NotEqual
            /// "b" gives a negative number from CompareOrdinal.
            /// </summary>
            public int CompareTo(EqualityResult obj)
            {
                if (!(this is null))
                {
                    if (!(obj is null))
                    {
                        int tag = this is EqualityResult.NotEqual ? 1 : 0;
                        int tag2 = obj is EqualityResult.NotEqual ? 1 : 0;
                        if (tag == tag2)
                        {
                            // Both values have the same case here, so when this is NotEqual the
                            // cast of obj to NotEqual cannot fail.
                            if (this is EqualityResult.NotEqual)
                            {
                                EqualityResult.NotEqual me = (EqualityResult.NotEqual)this;
                                EqualityResult.NotEqual that = (EqualityResult.NotEqual)obj;
                                return string.CompareOrdinal(me.item, that.item);
                            }
                            else
                            {
                                return 0;
                            }
                        }
                        else
                        {
                            // The tags differ and each is 0 or 1, so this returns exactly -1 or 1.
                            return tag - tag2;
                        }
                    }
                    else
                    {
                        // Any non-null value sorts after null.
                        return 1;
                    }
                }
                else
                {
                    if (!(obj is null))
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }

            /// <summary>
            /// A null obj casts fine and reaches the typed overload, which returns 1. An obj of any
            /// other type throws InvalidCastException at the cast.
            /// </summary>
            public int CompareTo(object obj) => CompareTo((EqualityResult)obj);

            /// <summary>
            /// Same ordering as CompareTo(EqualityResult). comp is never consulted, so messages are
            /// always compared ordinally.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                EqualityResult that = (EqualityResult)obj;
                if (!(this is null))
                {
                    if (!(obj is null))
                    {
                        int tag = this is EqualityResult.NotEqual ? 1 : 0;
                        int tag2 = that is EqualityResult.NotEqual ? 1 : 0;
                        if (tag == tag2)
                        {
                            if (this is EqualityResult.NotEqual)
                            {
                                EqualityResult.NotEqual me = (EqualityResult.NotEqual)this;
                                EqualityResult.NotEqual that_ = (EqualityResult.NotEqual)that;
                                return string.CompareOrdinal(me.item, that_.item);
                            }
                            else
                            {
                                return 0;
                            }
                        }
                        else
                        {
                            return tag - tag2;
                        }
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    if (!(obj is null))
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }

            /// <summary>
            /// Equal and null give 0. For NotEqual, num starts at 1, and (1 &lt;&lt; 6) + (1
            /// &gt;&gt; 2) = 64, so the result is -1640531527 + (h + 64), where h is the message
            /// hash or 0 for a null message. A null message therefore gives -1640531463. The sum
            /// wraps on overflow in C#'s default unchecked context, and comp is not used.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    if (this is EqualityResult.NotEqual)
                    {
                        EqualityResult.NotEqual x = (EqualityResult.NotEqual)this;
                        num = 1;
                        int num2 = -1640531527;
                        string item = x.item;
                        int num3;
                        // A null message counts as hash 0, which matches string.Equals treating
                        // two null messages as equal.
                        if (item == null)
                        {
                            num3 = 0;
                        }
                        else
                        {
                            num3 = item.GetHashCode();
                        }
                        num = num2 + (num3 + ((num << 6) + (num >> 2)));
                    }
                    else
                    {
                        num = 0;
                    }
                    return num;
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// Passes F#'s generic equality comparer. That argument is ignored, so the result is
            /// the same as GetHashCode(comp) for any comp. Sealed together with Equals(object) so
            /// that hashing and equality stay consistent in every subclass.
            /// </summary>
            public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Two results are equal when both are Equal, or when both are NotEqual with messages
            /// that are equal under ordinal, case-sensitive string.Equals. comp is not used.
            /// </summary>
            public bool Equals(EqualityResult obj, IEqualityComparer comp)
            {
                if (!(this is null))
                {
                    if (!(obj is null))
                    {
                        int tag = this is EqualityResult.NotEqual ? 1 : 0;
                        int tag2 = obj is EqualityResult.NotEqual ? 1 : 0;
                        if (tag == tag2)
                        {
                            if (this is EqualityResult.NotEqual)
                            {
                                EqualityResult.NotEqual me = (EqualityResult.NotEqual)this;
                                EqualityResult.NotEqual that = (EqualityResult.NotEqual)obj;
                                return string.Equals(me.item, that.item);
                            }
                            else
                            {
                                return true;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // A null receiver equals only a null argument.
                    return obj is null;
                }
            }

            /// <summary>
            /// Any obj that is not an EqualityResult, including null, gives false.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                // `as` yields null for a foreign type instead of throwing.
                EqualityResult that = obj as EqualityResult;
                if (that != null)
                {
                    return this.Equals(that, comp);
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Same rules as the comparer overload; this is the IEquatable entry point that
            /// Equals(object) forwards to.
            /// </summary>
            public bool Equals(EqualityResult obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int tag = this is EqualityResult.NotEqual ? 1 : 0;
                        int tag2 = obj is EqualityResult.NotEqual ? 1 : 0;
                        if (tag == tag2)
                        {
                            if (this is EqualityResult.NotEqual)
                            {
                                EqualityResult.NotEqual x = (EqualityResult.NotEqual)this;
                                EqualityResult.NotEqual y = (EqualityResult.NotEqual)obj;
                                return string.Equals(x.item, y.item);
                            }
                            else
                            {
                                return true;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return obj is null;
                }
            }

            /// <summary>
            /// A foreign type becomes null through `as`, and the typed overload answers a null
            /// argument with false.
            /// </summary>
            public sealed override bool Equals(object obj) => this.Equals(obj as EqualityResult);
        }

        /// Check project infos are equal, ignoring certain fields.
        public static bool areProjectInfosEqual(ProjectInfo p1, ProjectInfo p2) => p1.ProjectNumber == p2.ProjectNumber && string.Equals(p1.ProjectCode, p2.ProjectCode) && string.Equals(p1.ProjectName, p2.ProjectName) && p1.PlanStart.Equals(p2.PlanStart, LanguagePrimitives.GenericEqualityComparer) && p1.DataDate.Equals(p2.DataDate, LanguagePrimitives.GenericEqualityComparer) && p1.MustFinishBy.Equals(p2.MustFinishBy, LanguagePrimitives.GenericEqualityComparer) && p1.ScheduledFinish.Equals(p2.ScheduledFinish, LanguagePrimitives.GenericEqualityComparer) && p1.CriticalPathKind.Equals(p2.CriticalPathKind, LanguagePrimitives.GenericEqualityComparer) && p1.DefaultCalendarNumber.Equals(p2.DefaultCalendarNumber, LanguagePrimitives.GenericEqualityComparer);

        ///  Check that activities are equal, ignoring certain fields.
        public static bool areActivitiesEqual(Activity a1, Activity a2) => a1.ActivityNumber == a2.ActivityNumber && a1.XerNumber == a2.XerNumber && a1.CalendarNumber == a2.CalendarNumber && a1.WbsNumber == a2.WbsNumber && string.Equals(a1.CodeText, a2.CodeText) && string.Equals(a1.NameText, a2.NameText) && a1.ActivityTypeValue == a2.ActivityTypeValue && a1.ActivityConstraintValue.Equals(a2.ActivityConstraintValue, LanguagePrimitives.GenericEqualityComparer) && a1.PercentCompleteTypeValue == a2.PercentCompleteTypeValue && a1.RemainingDurationValue == a2.RemainingDurationValue && a1.OriginalDurationValue == a2.OriginalDurationValue && a1.PhysicalPercentValue == a2.PhysicalPercentValue && a1.PlannedStartValue.Equals(a2.PlannedStartValue, LanguagePrimitives.GenericEqualityComparer) && a1.PlannedFinishValue.Equals(a2.PlannedFinishValue, LanguagePrimitives.GenericEqualityComparer) && a1.ActualStartValue.Equals(a2.ActualStartValue, LanguagePrimitives.GenericEqualityComparer) && a1.ActualFinishValue.Equals(a2.ActualFinishValue, LanguagePrimitives.GenericEqualityComparer) && a1.ExpectedFinishValue.Equals(a2.ExpectedFinishValue, LanguagePrimitives.GenericEqualityComparer) && a1.ExternalEarlyStartValue.Equals(a2.ExternalEarlyStartValue, LanguagePrimitives.GenericEqualityComparer) && a1.ExternalLateFinishValue.Equals(a2.ExternalLateFinishValue, LanguagePrimitives.GenericEqualityComparer) && LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(a1.SuspendResumeValue, a2.SuspendResumeValue) && a1.RemainingFinishWithCoercionValue.Equals(a2.RemainingFinishWithCoercionValue, LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Compares the derived per-activity values: the remaining and overall start and finish,
        /// free and total float, and the longest-path flag, each through F# generic equality.
        /// </summary>
        public static bool areCalculatedFieldsEqual(ActivityCalculatedFields f1, ActivityCalculatedFields f2) => f1.RemStartValue.Equals(f2.RemStartValue, LanguagePrimitives.GenericEqualityComparer) && f1.RemFinishValue.Equals(f2.RemFinishValue, LanguagePrimitives.GenericEqualityComparer) && f1.StartValue.Equals(f2.StartValue, LanguagePrimitives.GenericEqualityComparer) && f1.FinishValue.Equals(f2.FinishValue, LanguagePrimitives.GenericEqualityComparer) && f1.FreeFloatValue.Equals(f2.FreeFloatValue, LanguagePrimitives.GenericEqualityComparer) && f1.TotalFloatValue.Equals(f2.TotalFloatValue, LanguagePrimitives.GenericEqualityComparer) && f1.IsOnLongestPathValue.Equals(f2.IsOnLongestPathValue, LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Pairs relationships by position, so the same relationships in a different order count as
        /// different. Both arrays must be non-null, and their lengths must match before any pair is
        /// passed to areRelationshipsEqual.
        /// </summary>
        public static bool areRelationshipListsEqual(Relationship[] r1, Relationship[] r2)
        {
            if (r1.Length != r2.Length)
            {
                return false;
            }

            // Starts at true and only ever flips to false. The loop keeps going after a mismatch,
            // but any single mismatch decides the result. Two empty arrays compare equal.
            bool result = true;
            for (int i = 0, loopTo = r1.Length - 1; i <= loopTo; i++)
            {
                if (areRelationshipsEqual(r1[i], r2[i]))
                {
                }
                else
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Compares one external relationship field by field. It checks the activity number, the
        /// external project and activity codes (ordinal), the relationship type, the lag and its
        /// calendar, and the driving flag. The external early, late and actual dates go through F#
        /// generic equality.
        /// </summary>
        public static bool areExternalRelationshipsEqual(ExternalRelationship r1, ExternalRelationship r2) => r1.ActivityNumber == r2.ActivityNumber && string.Equals(r1.ExternalProjectCode, r2.ExternalProjectCode) && string.Equals(r1.ExternalActivityCode, r2.ExternalActivityCode) && r1.RelationshipType == r2.RelationshipType && r1.ExternalEarlyStart.Equals(r2.ExternalEarlyStart, LanguagePrimitives.GenericEqualityComparer) && r1.ExternalEarlyFinish.Equals(r2.ExternalEarlyFinish, LanguagePrimitives.GenericEqualityComparer) && r1.ExternalLateStart.Equals(r2.ExternalLateStart, LanguagePrimitives.GenericEqualityComparer) && r1.ExternalLateFinish.Equals(r2.ExternalLateFinish, LanguagePrimitives.GenericEqualityComparer) && r1.Lag == r2.Lag && r1.LagCalendarNumber == r2.LagCalendarNumber && r1.ExternalActualStart.Equals(r2.ExternalActualStart, LanguagePrimitives.GenericEqualityComparer) && r1.ExternalActualFinish.Equals(r2.ExternalActualFinish, LanguagePrimitives.GenericEqualityComparer) && r1.IsDriving == r2.IsDriving;

        /// <summary>
        /// Same positional rule as areRelationshipListsEqual, applied to external relationships;
        /// the lengths must match first.
        /// </summary>
        public static bool areExternalRelationshipListsEqual(ExternalRelationship[] r1, ExternalRelationship[] r2)
        {
            if (r1.Length != r2.Length)
            {
                return false;
            }

            bool result = true;
            for (int i = 0, loopTo = r1.Length - 1; i <= loopTo; i++)
            {
                if (areExternalRelationshipsEqual(r1[i], r2[i]))
                {
                }
                else
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Only StartMinute and FinishMinute are compared, per position. Example: shifts [480–720,
        /// 780–1020] against [780–1020, 480–720] are unequal because the order differs.
        /// </summary>
        public static bool areShiftsEqual(WorkShift[] s1, WorkShift[] s2)
        {
            if (s1.Length != s2.Length)
            {
                return false;
            }

            bool result = true;
            for (int i = 0, loopTo = s1.Length - 1; i <= loopTo; i++)
            {
                WorkShift ws1 = s1[i], ws2 = s2[i];
                // Any differing minute makes the result false, but the loop still visits the
                // remaining positions.
                if (ws1.StartMinute != ws2.StartMinute || ws1.FinishMinute != ws2.FinishMinute)
                {
                    result = false;
                }
                else
                {
                }
            }

            return result;
        }

        /// <summary>
        /// Compares the calendar header fields first, then the seven standard weekly entries, then
        /// every exception, all by position.
        /// </summary>
        public static bool areCalendarsEqual(Calendar c1, Calendar c2)
        {
            // Checking both array lengths here lets the loops below index c2 with c1's bounds. The
            // standard-shift loop always reads indices 0 to 6, so both calendars need at least
            // seven entries.
            if (c1.CalendarNumber == c2.CalendarNumber && c1.CalendarType == c2.CalendarType && c1.BaseCalendarNumber.Equals(c2.BaseCalendarNumber, LanguagePrimitives.GenericEqualityComparer) && c1.IsDefault == c2.IsDefault && string.Equals(c1.NameText, c2.NameText) && c1.StandardShifts.Length == c2.StandardShifts.Length && c1.Exceptions.Length == c2.Exceptions.Length && c1.ConversionFactors.Equals(c2.ConversionFactors, LanguagePrimitives.GenericEqualityComparer))
            {
            }
            else
            {
                return false;
            }

            bool eq = true;
            // Indices 0 to 6. Each entry is itself a shift array, compared by areShiftsEqual.
            for (int i = 0; i < 7; i++)
            {
                if (areShiftsEqual(c1.StandardShifts[i], c2.StandardShifts[i]))
                {
                }
                else
                {
                    eq = false;
                }
            }

            // Exceptions match pairwise by position.
            for (int i = 0, loopTo = c1.Exceptions.Length - 1; i <= loopTo; i++)
            {
                CalendarException ce1 = c1.Exceptions[i], ce2 = c2.Exceptions[i];
                // DateTime.Equals compares ticks only, so two dates that differ only in Kind still
                // match.
                if (!DateTime.Equals(ce1.Date, ce2.Date) || !areShiftsEqual(ce1.Shifts, ce2.Shifts) || ce1.IsWorkday != ce2.IsWorkday)
                {
                    eq = false;
                }
                else
                {
                }
            }

            return eq;
        }

        /// <summary>
        /// WBS nodes must agree on number, project, parent (via F# generic equality), code and name
        /// text (ordinal) and sequence number.
        /// </summary>
        public static bool areWbsNodesEqual(WbsNode n1, WbsNode n2) => n1.WbsNumber == n2.WbsNumber && n1.ProjectNumber == n2.ProjectNumber && n1.ParentWbsNumber.Equals(n2.ParentWbsNumber, LanguagePrimitives.GenericEqualityComparer) && string.Equals(n1.CodeText, n2.CodeText) && string.Equals(n1.NameText, n2.NameText) && n1.SequenceNumber == n2.SequenceNumber;

        /// <summary>
        /// Code values must agree on value number, parent (via F# generic equality), code and
        /// description text (ordinal), owning code number and sequence number.
        /// </summary>
        public static bool areActivityCodeValuesEqual(ActivityCodeValue v1, ActivityCodeValue v2) => v1.ValueNumber == v2.ValueNumber && v1.ParentValueNumber.Equals(v2.ParentValueNumber, LanguagePrimitives.GenericEqualityComparer) && string.Equals(v1.CodeText, v2.CodeText) && string.Equals(v1.DescriptionText, v2.DescriptionText) && v1.ActivityCodeNumber == v2.ActivityCodeNumber && v1.SequenceNumber == v2.SequenceNumber;

        /// <summary>
        /// A code matches when its header fields agree and its value array matches entry by entry
        /// under areActivityCodeValuesEqual, so the order of values matters.
        /// </summary>
        public static bool areActivityCodesEqual(ActivityCode c1, ActivityCode c2)
        {
            // The length check guards the indexing of c2's values inside the loop below.
            if (c1.ActivityCodeNumber == c2.ActivityCodeNumber && c1.Scope == c2.Scope && string.Equals(c1.NameText, c2.NameText) && c1.Values.rawArrayUnsafe.Length == c2.Values.rawArrayUnsafe.Length)
            {
            }
            else
            {
                return false;
            }

            bool eq = true;
            for (int i = 0, loopTo = c1.Values.rawArrayUnsafe.Length - 1; i <= loopTo; i++)
            {
                var v1 = c1.Values.rawArrayUnsafe[i];
                var v2 = c2.Values.rawArrayUnsafe[i];
                if (areActivityCodeValuesEqual(v1, v2))
                {
                }
                else
                {
                    eq = false;
                }
            }

            return eq;
        }

        /// <summary>
        /// Compares two int arrays held in TypedIndexArray by position, through their raw arrays.
        /// Empty arrays are equal.
        /// </summary>
        public static bool areActivityCodeAssignmentsEqual(UtilFs.Collections.TypedIndexArray<int> a1, UtilFs.Collections.TypedIndexArray<int> a2)
        {
            if (a1.rawArrayUnsafe.Length != a2.rawArrayUnsafe.Length)
            {
                return false;
            }

            bool eq = true;
            for (int i = 0, loopTo = a1.rawArrayUnsafe.Length - 1; i <= loopTo; i++)
            {
                if (a1.rawArrayUnsafe[i] != a2.rawArrayUnsafe[i])
                {
                    eq = false;
                }
                else
                {
                }
            }

            return eq;
        }

        /// <summary>Checks that all data in two schedules are otherwise identically</summary>
        public static EqualityResult areSchedulesEqual(Schedule s1, Schedule s2)
        {
            EqualityResult result;
            // Each check throws with a message at the first difference, and later parts are
            // examined only if the earlier ones matched. Any other exception raised while
            // comparing, such as an index or null error, also lands in the catch, and its message
            // becomes the NotEqual text.
            try
            {
                // Project info is compared first, through areProjectInfosEqual.
                if (areProjectInfosEqual(s1.ProjectInfo, s2.ProjectInfo))
                {
                }
                else
                {
                    throw new Exception("project infos don't match");
                }

                // Statistics are compared as a whole through F# generic equality.
                var stats1 = s1.Statistics;
                var stats2 = s2.Statistics;
                if (stats1.Equals(stats2, LanguagePrimitives.GenericEqualityComparer))
                {
                }
                else
                {
                    throw new Exception("statistics don't match");
                }

                // Lengths are checked first so that the loop can index s2 with s1's bounds; every
                // array section below follows the same pattern.
                if (s1.Activities.rawArrayUnsafe.Length == s2.Activities.rawArrayUnsafe.Length)
                {
                }
                else
                {
                    throw new Exception("not same number of activities");
                }

                for (int i = 0, loopTo = s1.Activities.rawArrayUnsafe.Length - 1; i <= loopTo; i++)
                {
                    if (areActivitiesEqual(s1.Activities.rawArrayUnsafe[i], s2.Activities.rawArrayUnsafe[i]))
                    {
                    }
                    else
                    {
                        // The message is built with F# printf: the first hole receives the index i
                        // and the second receives the activity's code text.
                        throw new Exception(PrintfModule.PrintFormatToStringThen<string>(
                            new PrintfFormat<string, Microsoft.FSharp.Core.Unit, string, string, Tuple<int, string>>(
                                "activity %P() '%P()' doens't match",
                                new object[] { i, s1.Activities.rawArrayUnsafe[i].CodeText },
                                null
                        )));
                    }
                }

                // Calculated fields are walked by index i, and the message names the activity at
                // that same index in s1.Activities, reading the two arrays as parallel
                // per-activity arrays.
                if (s1.ActivityCalculatedFields.rawArrayUnsafe.Length == s2.ActivityCalculatedFields.rawArrayUnsafe.Length)
                {
                }
                else
                {
                    throw new Exception("not same number of ActivityCalculatedFields");
                }

                for (int i = 0, loopTo1 = s1.ActivityCalculatedFields.rawArrayUnsafe.Length - 1; i <= loopTo1; i++)
                {
                    if (areCalculatedFieldsEqual(s1.ActivityCalculatedFields.rawArrayUnsafe[i], s2.ActivityCalculatedFields.rawArrayUnsafe[i]))
                    {
                    }
                    else
                    {
                        throw new Exception(PrintfModule.PrintFormatToStringThen<string>(
                            new PrintfFormat<string, Microsoft.FSharp.Core.Unit, string, string, Tuple<int, string>>(
                                "activity calculated fields %P() for '%P()' doens't match",
                                new object[] { i, s1.Activities.rawArrayUnsafe[i].CodeText },
                                null
                            )
                        ));
                    }
                }

                // Each start and finish entry is compared as a whole through F# generic equality.
                if (s1.ActivityCalculatedStartAndFinishDates.rawArrayUnsafe.Length == s2.ActivityCalculatedStartAndFinishDates.rawArrayUnsafe.Length)
                {
                }
                else
                {
                    throw new Exception("not same number of ActivityCalculatedStartAndFinishDates");
                }

                for (int i = 0, loopTo2 = s1.ActivityCalculatedStartAndFinishDates.rawArrayUnsafe.Length - 1; i <= loopTo2; i++)
                {
                    var csf1 = s1.ActivityCalculatedStartAndFinishDates.rawArrayUnsafe[i];
                    var csf2 = s2.ActivityCalculatedStartAndFinishDates.rawArrayUnsafe[i];
                    if (!csf1.Equals(csf2, LanguagePrimitives.GenericEqualityComparer))
                    {
                        throw new Exception(PrintfModule.PrintFormatToStringThen<string>(
                            new PrintfFormat<string, Microsoft.FSharp.Core.Unit, string, string, Tuple<int, string>>(
                                "activity calculated starts and finishes %P() for '%P()' doens't match",
                                new object[] { i, s1.Activities.rawArrayUnsafe[i].CodeText },
                                null
                            )
                        ));
                    }
                }

                if (s1.ActivityAssignedResourceCounts.rawArrayUnsafe.Length == s2.ActivityAssignedResourceCounts.rawArrayUnsafe.Length)
                {
                }
                else
                {
                    throw new Exception("not same number of ActivityAssignedResourceCounts");
                }

                for (int i = 0, loopTo3 = s1.ActivityAssignedResourceCounts.rawArrayUnsafe.Length - 1; i <= loopTo3; i++)
                {
                    // Resource counts are compared per index with the != operator.
                    if (s1.ActivityAssignedResourceCounts.rawArrayUnsafe[i] != s2.ActivityAssignedResourceCounts.rawArrayUnsafe[i])
                    {
                        throw new Exception(PrintfModule.PrintFormatToStringThen<string>(
                            new PrintfFormat<string, Microsoft.FSharp.Core.Unit, string, string, Tuple<int, string>>(
                                "activity assigned resource counts %P() for '%P()' doens't match",
                                new object[] { i, s1.Activities.rawArrayUnsafe[i].CodeText },
                                null
                            )
                        ));
                    }
                }

                // Predecessors holds one relationship array per index. Each pair goes through
                // areRelationshipListsEqual, so order inside each list matters.
                if (s1.Predecessors.rawArrayUnsafe.Length == s2.Predecessors.rawArrayUnsafe.Length)
                {
                }
                else
                {
                    throw new Exception("not same number of activity Predecessors");
                }

                for (int i = 0, loopTo4 = s1.Predecessors.rawArrayUnsafe.Length - 1; i <= loopTo4; i++)
                {
                    if (areRelationshipListsEqual(s1.Predecessors.rawArrayUnsafe[i], s2.Predecessors.rawArrayUnsafe[i]))
                    {
                    }
                    else
                    {
                        throw new Exception(PrintfModule.PrintFormatToStringThen<string>(
                            new PrintfFormat<string, Microsoft.FSharp.Core.Unit, string, string, Tuple<int, string>>(
                                "activity predecessors %P() for '%P()' doens't match",
                                new object[] { i, s1.Activities.rawArrayUnsafe[i].CodeText },
                                null
                            )
                        ));
                    }
                }

                if (s1.Successors.rawArrayUnsafe.Length == s2.Successors.rawArrayUnsafe.Length)
                {
                }
                else
                {
                    throw new Exception("not same number of activity Successors");
                }

                for (int i = 0, loopTo5 = s1.Successors.rawArrayUnsafe.Length - 1; i <= loopTo5; i++)
                {
                    if (areRelationshipListsEqual(s1.Successors.rawArrayUnsafe[i], s2.Successors.rawArrayUnsafe[i]))
                    {
                    }
                    else
                    {
                        throw new Exception(PrintfModule.PrintFormatToStringThen<string>(
                            new PrintfFormat<string, Microsoft.FSharp.Core.Unit, string, string, Tuple<int, string>>("activity successors %P() for '%P()' doens't match", new object[] { i, s1.Activities.rawArrayUnsafe[i].CodeText }, null)
                        ));
                    }
                }

                // The map is keyed by an int that the messages below use as an index into
                // s1.Activities to name the activity.
                if (s1.ActivitiesWithExternalPredecessors.Count == s2.ActivitiesWithExternalPredecessors.Count)
                {
                }
                else
                {
                    throw new Exception("not same number of ActivitiesWithExternalPredecessors");
                }

                {
                    // Copies s2's map so entries can be removed without touching s2. Each s1 key
                    // must exist in the copy, its relationships must match by position, and then
                    // the key is removed. Example: s1 keys {3, 7} and s2 keys {3, 9}: key 3
                    // matches and is removed, key 7 is missing, so the "s1 has…" message is
                    // thrown.
                    var dictClone = new Dictionary<int, ExternalRelationship[]>(s2.ActivitiesWithExternalPredecessors);
                    // Do checks for s1 and cross out each from the cloned dict, which is used for the s2 check.
                    foreach (var _s1 in s1.ActivitiesWithExternalPredecessors)
                    {
                        if (dictClone.TryGetValue(_s1.Key, out var otherRels))
                        {
                            if (areExternalRelationshipListsEqual(_s1.Value, otherRels))
                            {
                            }
                            else
                            {
                                throw new Exception("activity external preds for '" + s1.Activities.rawArrayUnsafe[_s1.Key].CodeText + "' doens't match");
                            }

                            // Removing each matched key is what lets the leftover count below
                            // detect keys that exist only in s2.
                            dictClone.Remove(_s1.Key);
                        }
                        else
                        {
                            throw new Exception("s1 has an activity with external preds that s2 doesn't have");
                        }
                    }

                    if (dictClone.Count > 0)
                    {
                        throw new Exception("s2 has an activity with external preds that s1 doesn't have");
                    }
                }

                // Same procedure as for external predecessors, applied to external successors.
                if (s1.ActivitiesWithExternalSuccessors.Count == s2.ActivitiesWithExternalSuccessors.Count)
                {
                }
                else
                {
                    throw new Exception("not same number of ActivitiesWithExternalSuccessors");
                }

                {
                    // A fresh copy of s2's successor map, consumed key by key exactly like the
                    // predecessor copy above.
                    var dictClone = new Dictionary<int, ExternalRelationship[]>(s2.ActivitiesWithExternalSuccessors);
                    // Do checks for s1 and cross out each from the cloned dict, which is used for the s2 check.
                    foreach (var _s1 in s1.ActivitiesWithExternalSuccessors)
                    {
                        if (dictClone.TryGetValue(_s1.Key, out var otherRels))
                        {
                            if (areExternalRelationshipListsEqual(_s1.Value, otherRels))
                            {
                            }
                            else
                            {
                                throw new Exception("activity external succs for '" + s1.Activities.rawArrayUnsafe[_s1.Key].CodeText + "' doens't match");
                            }

                            dictClone.Remove(_s1.Key);
                        }
                        else
                        {
                            throw new Exception("s1 has an activity with external succs that s2 doesn't have");
                        }
                    }

                    if (dictClone.Count > 0)
                    {
                        throw new Exception("s2 has an activity with external succs that s1 doesn't have");
                    }
                }

                // Calendars are compared by position with areCalendarsEqual; the message names the
                // calendar by its NameText.
                if (s1.Calendars.rawArrayUnsafe.Length == s2.Calendars.rawArrayUnsafe.Length)
                {
                }
                else
                {
                    throw new Exception("not same number of Calendars");
                }

                for (int i = 0, loopTo6 = s1.Calendars.rawArrayUnsafe.Length - 1; i <= loopTo6; i++)
                {
                    if (areCalendarsEqual(s1.Calendars.rawArrayUnsafe[i], s2.Calendars.rawArrayUnsafe[i]))
                    {
                    }
                    else
                    {
                        throw new Exception(PrintfModule.PrintFormatToStringThen<string>(
                            new PrintfFormat<string, Microsoft.FSharp.Core.Unit, string, string, Tuple<int, string>>("calendars %P() for '%P()' doens't match", new object[] { i, s1.Calendars.rawArrayUnsafe[i].NameText }, null)
                        ));
                    }
                }

                // WBS nodes are compared by position with areWbsNodesEqual; the message names the
                // node by its NameText.
                if (s1.WbsNodes.rawArrayUnsafe.Length == s2.WbsNodes.rawArrayUnsafe.Length)
                {
                }
                else
                {
                    throw new Exception("not same number of WbsNodes");
                }

                for (int i = 0, loopTo7 = s1.WbsNodes.rawArrayUnsafe.Length - 1; i <= loopTo7; i++)
                {
                    if (areWbsNodesEqual(s1.WbsNodes.rawArrayUnsafe[i], s2.WbsNodes.rawArrayUnsafe[i]))
                    {
                    }
                    else
                    {
                        throw new Exception(PrintfModule.PrintFormatToStringThen<string>(
                            new PrintfFormat<string, Microsoft.FSharp.Core.Unit, string, string, Tuple<int, string>>("nodes %P() for '%P()' doens't match", new object[] { i, s1.WbsNodes.rawArrayUnsafe[i].NameText }, null)
                        ));
                    }
                }

                // The root node ids must be equal under the != operator.
                if (s1.WbsRootNodeId != s2.WbsRootNodeId)
                {
                    throw new Exception("WbsRootNodeId doesn't match");
                }

                // Activity codes are compared by position with areActivityCodesEqual.
                if (s1.ActivityCodes.rawArrayUnsafe.Length == s2.ActivityCodes.rawArrayUnsafe.Length)
                {
                }
                else
                {
                    throw new Exception("not same number of ActivityCodes");
                }

                for (int i = 0, loopTo8 = s1.ActivityCodes.rawArrayUnsafe.Length - 1; i <= loopTo8; i++)
                {
                    if (areActivityCodesEqual(s1.ActivityCodes.rawArrayUnsafe[i], s2.ActivityCodes.rawArrayUnsafe[i]))
                    {
                    }
                    else
                    {
                        throw new Exception(PrintfModule.PrintFormatToStringThen<string>(
                            new PrintfFormat<string, Microsoft.FSharp.Core.Unit, string, string, Tuple<int, string>>("codes %P() for '%P()' doens't match", new object[] { i, s1.ActivityCodes.rawArrayUnsafe[i].NameText }, null)
                        ));
                    }
                }

                // One TypedIndexArray of ints per index, compared by
                // areActivityCodeAssignmentsEqual; the message takes its name text from
                // ActivityCodes at the same index.
                if (s1.ActivityCodeAssignments.rawArrayUnsafe.Length == s2.ActivityCodeAssignments.rawArrayUnsafe.Length)
                {
                }
                else
                {
                    throw new Exception("not same number of ActivityCodeAssignments");
                }

                for (int i = 0, loopTo9 = s1.ActivityCodeAssignments.rawArrayUnsafe.Length - 1; i <= loopTo9; i++)
                {
                    if (areActivityCodeAssignmentsEqual(s1.ActivityCodeAssignments.rawArrayUnsafe[i], s2.ActivityCodeAssignments.rawArrayUnsafe[i]))
                    {
                    }
                    else
                    {
                        throw new Exception(PrintfModule.PrintFormatToStringThen<string>(
                            new PrintfFormat<string, Microsoft.FSharp.Core.Unit, string, string, Tuple<int, string>>("code assignments %P() for '%P()' doens't match", new object[] { i, s1.ActivityCodes.rawArrayUnsafe[i].NameText }, null)
                        ));
                    }
                }

                // Scheduling options are compared last, as a whole, through F# generic equality.
                var opts1 = s1.SchedulingOptions;
                var opts2 = s2.SchedulingOptions;
                if (opts1.Equals(opts2, LanguagePrimitives.GenericEqualityComparer))
                {
                }
                else
                {
                    throw new Exception("SchedulingOptions don't match");
                }

                // Reached only when every check above passed; returns the shared Equal instance.
                result = EqualityResult.Equal;
            }
            catch (Exception ex)
            {
                // The exception's message becomes the NotEqual text; the exception object and its
                // stack trace are dropped.
                result = EqualityResult.NewNotEqual(ex.Message);
            }

            return result;
        }
    }
}
