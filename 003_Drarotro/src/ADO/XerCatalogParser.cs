/*
 * Represents the result of a last-activities search as a closed two-case value: an array of task
 * ids, or a cycle marker. Equality, ordering and text output all branch on which concrete subclass
 * the instance is. Tag ranks the cases so any ActualIds sorts before the cycle marker. Flat row
 * classes beside it carry project, WBS, task, relationship and candidate columns, with unset
 * numbers and dates defaulting to their minimum values and strings to empty.
 */
using System;
using System.Collections;
using System.Linq;

namespace Drarotro
{
    public static partial class XerCatalogParser
    {
        public abstract partial class ActualLastActivitiesResult
            : IEquatable<ActualLastActivitiesResult>, IComparable<ActualLastActivitiesResult>, IComparable
        {
            public static ActualLastActivitiesResult CycleDetected => _unique_CycleDetected;

            public bool IsActualIds => this is ActualIds;

            public bool IsCycleDetected => this is _CycleDetected;

            /// <summary>
            /// Only 0 and 1 occur, so the subtraction in CompareTo cannot overflow and always
            /// places ActualIds below CycleDetected.
            /// </summary>
            public int Tag => this is _CycleDetected ? 1 : 0;

            public override string ToString()
            {
                if (this is ActualIds ids)
                {
                    // A null array prints as "ActualIds null", while ids 3 and 7 print as
                    // "ActualIds [|3; 7|]".
                    return ids.item is null
                        ? "ActualIds null"
                        : "ActualIds [|" + string.Join("; ", ids.item.Select(x => x.ToString())) + "|]";
                }
                return "CycleDetected";
            }

            public int CompareTo(ActualLastActivitiesResult obj)
            {
                if (obj is null)
                {
                    // A non-null instance ranks above null.
                    return 1;
                }
                if (Tag != obj.Tag)
                {
                    return Tag - obj.Tag;
                }
                if (this is ActualIds ids)
                {
                    // The cast cannot fail here, because equal tags mean obj is the same case as
                    // this instance.
                    return CompareIds(ids.item, ((ActualIds)obj).item);
                }
                return 0;
            }

            public int CompareTo(object obj)
            {
                // A non-result object throws InvalidCastException, while null passes through and
                // yields 1.
                return CompareTo((ActualLastActivitiesResult)obj);
            }

            public bool Equals(ActualLastActivitiesResult obj)
            {
                if (obj is null || Tag != obj.Tag)
                {
                    return false;
                }
                if (this is ActualIds ids)
                {
                    // Arrays are compared element by element, so two distinct arrays holding the
                    // same ids count as equal.
                    return StructuralComparisons.StructuralEqualityComparer.Equals(ids.item, ((ActualIds)obj).item);
                }
                return true;
            }

            public sealed override bool Equals(object obj)
            {
                // The as cast turns any other type into null, so the typed Equals returns false
                // for it.
                return Equals(obj as ActualLastActivitiesResult);
            }

            public sealed override int GetHashCode()
            {
                if (this is ActualIds ids)
                {
                    // Hashing the array's contents keeps the hash consistent with the structural
                    // Equals, and unchecked lets the added offset wrap instead of throwing.
                    return unchecked(-1640531527 + StructuralComparisons.StructuralEqualityComparer.GetHashCode(ids.item));
                }
                return 1;
            }

            private static int CompareIds(int[] x, int[] y)
            {
                if (x is null)
                {
                    return y is null ? 0 : -1;
                }
                if (y is null)
                {
                    return 1;
                }
                // Length is compared before contents, so [9] sorts before [1, 2]. For [1, 5]
                // against [1, 3], index 1 decides, giving a positive result.
                if (x.Length != y.Length)
                {
                    return x.Length < y.Length ? -1 : 1;
                }
                for (int i = 0; i < x.Length; i++)
                {
                    int c = x[i].CompareTo(y[i]);
                    if (c != 0)
                    {
                        return c;
                    }
                }
                return 0;
            }

            [Serializable]
            public class ActualIds : ActualLastActivitiesResult
            {
                /// <summary>
                /// The array is kept as passed in, and Item hands out that same reference.
                /// </summary>
                internal readonly int[] item;

                internal ActualIds(int[] item)
                {
                    this.item = item;
                }

                public int[] Item => item;
            }

            [Serializable]
            internal class _CycleDetected : ActualLastActivitiesResult
            {
                /// <summary>
                /// Because the constructor is internal, only this assembly can create cycle
                /// markers.
                /// </summary>
                internal _CycleDetected()
                {
                }
            }
        }

        /// <summary>
        /// Most of these are DTO types for Dapper subsequent processing.
        /// </summary>
        [Serializable]
        public class ProjectTableRow
        {
            public int proj_id { get; set; } = Int32.MinValue;
            public string proj_short_name { get; set; } = String.Empty;
            /// <summary>
            /// Nullable columns also start at a minimum value rather than null, so they are null
            /// only if something assigns null to them.
            /// </summary>
            public int? orig_proj_id { get; set; } = Int32.MinValue;
            public DateTime? last_recalc_date { get; set; } = DateTime.MinValue;
            public DateTime? plan_start_date { get; set; } = DateTime.MinValue;
            public DateTime? plan_end_date { get; set; } = DateTime.MinValue;
            public DateTime? scd_end_date { get; set; } = DateTime.MinValue;
            public DateTime? create_date { get; set; } = DateTime.MinValue;
        }

        [Serializable]
        public class WbsTableRow
        {
            public int proj_id { get; set; } = Int32.MinValue;
            public string wbs_name { get; set; } = String.Empty;
        }

        [Serializable]
        public class TaskCountRow
        {
            public int proj_id { get; set; } = Int32.MinValue;
            public int total { get; set; } = Int32.MinValue;
        }

        [Serializable]
        public class TaskPredRow
        {
            public int task_id { get; set; } = Int32.MinValue;
            public int pred_task_id { get; set; } = Int32.MinValue;
        }

        [Serializable]
        public class ExternalRelCountRow
        {
            public int pred_proj_id { get; set; } = Int32.MinValue;
            public int proj_id { get; set; } = Int32.MinValue;
            public int total { get; set; } = Int32.MinValue;
        }

        [Serializable]
        public class LastActCandidateRow
        {
            public int proj_id { get; set; } = Int32.MinValue;
            public int task_id { get; set; } = Int32.MinValue;
            public string task_code { get; set; } = String.Empty;
            public string task_name { get; set; } = String.Empty;
            /// <summary>
            /// Unlike the project dates, this column is non-nullable, so it cannot hold null.
            /// </summary>
            public DateTime last_task_date { get; set; } = DateTime.MinValue;
        }
    }
}
