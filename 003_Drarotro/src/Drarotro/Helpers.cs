/*
 * Helpers for schedule inputs. They read the run of relationships that belongs to one activity out
 * of the schedule's flat predecessor and successor arrays, and find a relationship in that run by
 * id. They convert between values that use int.MinValue for "absent" and F# value options. They
 * pack activity constraints and actual dates into ints measured from a base date. They also
 * provide a dictionary that hands out consecutive ints to keys.
 */
namespace Drarotro;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using UtilFs;
using UtilFs.Collections;
using Drarotro.Scheduling;

public static class Helpers
{
    /// <summary>
    /// Gets the span of predecessor relationships of this activity.
    /// </summary>
    public static Span<RelationshipInputs> getActivityPredecessorRelationships<T>(ScheduleInputs<T> schedule, ActivityInputs activity)
    {
        TypedIndexArray<RelationshipInputs> predsArray = schedule.predecessorRelationships;
        // The low three bits are dropped and the rest is the start index of this activity's run,
        // so 42 gives index 5; a negative result means the activity has no predecessors.
        int relshipIndex = activity.predsOffset_activityType >> 3;
        bool outOfBounds = relshipIndex < 0;
        int length = 0;
        // Each entry in the run is counted, including the final one, whose bit 27 is set; the run
        // must end with such an entry or the index walks past the array.
        while (!outOfBounds)
        {
            length = length + 1;
            ref RelationshipInputs predRelationship = ref predsArray.rawArrayUnsafe[relshipIndex];
            // check if this is the last element
            outOfBounds = (predRelationship.exists_ignored_hasLag_unused_isFinal_relType_id & (1 << 27)) != 0;
            relshipIndex = relshipIndex + 1;
        }
        // Length stays zero only when the start index was negative.
        if (length == 0)
            return Span<RelationshipInputs>.Empty;
        // The loop left the index one past the final entry, so subtracting the count gives the
        // start again: start 5 with three entries ends at 8, and 8 - 3 = 5.
        int sliceStart = relshipIndex - length;
        return new Span<RelationshipInputs>(predsArray.rawArrayUnsafe, sliceStart, length);
    }

    /// <summary>
    /// Gets the span of successor relationships of this activity.
    /// </summary>
    public static Span<RelationshipInputs> getActivitySuccessorRelationships<T>(ScheduleInputs<T> schedule, ActivityInputs activity)
    {
        RelationshipInputs[] succsArray = schedule.successorRelationships;
        // Unlike predecessors, the successor offset is stored unshifted; negative means no
        // successors.
        int relshipIndex = activity.succsOffset;
        bool outOfBounds = relshipIndex < 0;
        int length = 0;
        while (!outOfBounds)
        {
            length = length + 1;
            ref RelationshipInputs succRelationship = ref succsArray[relshipIndex];
            // check if this is the last element
            outOfBounds = (succRelationship.exists_ignored_hasLag_unused_isFinal_relType_id & (1 << 27)) != 0;
            relshipIndex = relshipIndex + 1;
        }
        if (length == 0)
            return Span<RelationshipInputs>.Empty;
        int sliceStart = relshipIndex - length;
        return new Span<RelationshipInputs>(succsArray, sliceStart, length);
    }

    /// <summary>
    /// Gets the predecessor relationship with id given the activity.
    /// </summary>
    public static ref RelationshipInputs getPredecessorRelationshipWithId<T>(ScheduleInputs<T> schedule, ActivityInputs activity, int relId)
    {
        // The returned span shares memory with the schedule's array, so the ref this method
        // returns writes straight into the schedule.
        Span<RelationshipInputs> relationshipsInBounds = getActivityPredecessorRelationships(schedule, activity);
        int i = 0;
        bool found = false;
        while (!found && i < relationshipsInBounds.Length)
        {
            ref RelationshipInputs relationship = ref relationshipsInBounds[i];
            // The low 25 bits of the packed field hold the relationship id.
            if ((relationship.exists_ignored_hasLag_unused_isFinal_relType_id & 0x1FFFFFF) == relId)
                found = true;
            else
                i = i + 1;
        }
        // If no id matched, i equals the span length and this indexing throws
        // IndexOutOfRangeException.
        return ref relationshipsInBounds[i];
    }

    /// <summary>
    /// Gets the successor relationship with id given the activity.
    /// </summary>
    public static ref RelationshipInputs getSuccessorRelationshipWithId<T>(ScheduleInputs<T> schedule, ActivityInputs activity, int relId)
    {
        Span<RelationshipInputs> relationshipsInBounds = getActivitySuccessorRelationships(schedule, activity);
        int i = 0;
        bool found = false;
        while (!found && i < relationshipsInBounds.Length)
        {
            ref RelationshipInputs relationship = ref relationshipsInBounds[i];
            if ((relationship.exists_ignored_hasLag_unused_isFinal_relType_id & 0x1FFFFFF) == relId)
                found = true;
            else
                i = i + 1;
        }
        return ref relationshipsInBounds[i];
    }

    /// <summary>
    /// int.MinValue serves as the "no value" marker for the conversions below.
    /// </summary>
    public static bool isMinValue(int intOrMinValue) => intOrMinValue == int.MinValue;

    public static FSharpValueOption<int> toVOptionMin(int intOrMinValue)
    {
        if (intOrMinValue == int.MinValue)
            return General.VNone<int>();
        return General.VSome<int>(intOrMinValue);
    }

    /// <summary>
    /// A ValueSome holding int.MinValue also maps to int.MinValue, so it reads back as none.
    /// </summary>
    public static int toIntOrMinValue(FSharpValueOption<int> optInt)
    {
        if (optInt.IsNone)
            return int.MinValue;
        return optInt.Item;
    }

    /// <summary>
    /// Returns the offset of the constraint date shifted left three bits, with a kind code in the
    /// low bits. The codes are: 1 mandatory start, 2 mandatory finish, 3 start on or after, 4
    /// finish on or after, 5 expected finish, 0 none. For example, a StartOn that
    /// Calendars.dateTimeToMin puts at 90 gives (90 &lt;&lt; 3) + 3 = 723.
    /// </summary>
    public static int mapActivityConstraint(DateTime baseDate, ActivityConstraint activityConstraint)
    {
        // Dates before the base date are clamped to offset 0 instead of going negative.
        int toMin(DateTime x) => DateTime.Compare(x, baseDate) < 0 ? 0 : Calendars.dateTimeToMin(baseDate, x);

        switch (activityConstraint)
        {
            case ActivityConstraint.StartOn startOn:
                return (toMin(startOn.Item) << 3) + 3;
            case ActivityConstraint.FinishOn finishOn:
                return (toMin(finishOn.Item) << 3) + 4;
            case ActivityConstraint.MandatoryStart mandatoryStart:
                return (toMin(mandatoryStart.Item) << 3) + 1;
            case ActivityConstraint.MandatoryFinish mandatoryFinish:
                return (toMin(mandatoryFinish.Item) << 3) + 2;
            case ActivityConstraint.EarlyDate earlyDate:
                {
                    // For an early-date constraint only the first tuple item is read; anything
                    // that is not FinishOnOrAfter is cast to StartOnOrAfter.
                    EarlyDateConstraint ec = earlyDate.Item.Item1;
                    if (ec is EarlyDateConstraint.FinishOnOrAfter finishOnOrAfter)
                        return (toMin(finishOnOrAfter.Item) << 3) + 4;
                    return (toMin(((EarlyDateConstraint.StartOnOrAfter)ec).Item) << 3) + 3;
                }
            case ActivityConstraint.LateDate lateDate:
                {
                    // A late-date constraint is encoded from its optional second tuple item; with
                    // none present it encodes as 0, the same as no constraint.
                    FSharpValueOption<EarlyDateConstraint> ec = lateDate.Item.Item2;
                    if (ec.IsNone)
                        return 0;
                    if (ec.Item is EarlyDateConstraint.FinishOnOrAfter finishOnOrAfter)
                        return (toMin(finishOnOrAfter.Item) << 3) + 4;
                    return (toMin(((EarlyDateConstraint.StartOnOrAfter)ec.Item).Item) << 3) + 3;
                }
            default:
                // Any other constraint carries no date, so only the kind code is returned.
                return activityConstraint.IsExpectedFinish ? 5 : 0;
        }
    }

    /// <summary>
    /// Returns the actual start and finish as offsets from the base date, with int.MaxValue
    /// standing for a date that is not yet set, not the int.MinValue marker used above.
    /// </summary>
    public static (int, int) mapActualDates(DateTime baseDate, Activity activity)
    {
        FSharpValueOption<DateTime> actualStart = activity.ActualStart;
        FSharpValueOption<DateTime> actualFinish = activity.ActualFinish;
        if (actualStart.IsNone)
        {
            if (actualFinish.IsNone)
            {
                // unstarted
                return (int.MaxValue, int.MaxValue);
            }
            // finished without a start
            throw new Exception("impossible");
        }
        if (actualFinish.IsNone)
        {
            // in progress
            return (Calendars.dateTimeToMin(baseDate, actualStart.Item), int.MaxValue);
        }
        // finished
        return (Calendars.dateTimeToMin(baseDate, actualStart.Item), Calendars.dateTimeToMin(baseDate, actualFinish.Item));
    }

    public static bool isMilestoneType(ActivityType activityType) =>
        activityType == ActivityType.StartMilestone || activityType == ActivityType.FinishMilestone;

    /// <summary>
    /// Maps keys to consecutive ints starting at firstValue, in the order the keys are first seen.
    /// </summary>
    public class AutoIncrementDictionary<TKey> : IEnumerable<KeyValuePair<TKey, int>>
    {
        internal int firstValue;
        internal Dictionary<TKey, int> dictionary;
        /// <summary>
        /// Holds the next value to hand out; it only grows.
        /// </summary>
        internal int counter;

        /// <summary>An empty dictionary whose first key gets <paramref name="firstValue"/>, the next one more, and so on.</summary>
        public AutoIncrementDictionary(int firstValue)
        {
            this.firstValue = firstValue;
            dictionary = new Dictionary<TKey, int>();
            counter = firstValue;
        }

        public AutoIncrementDictionary() : this(0) { }

        /// <summary>
        /// A key already present keeps its value. For example, with firstValue 1, the keys a, b, a
        /// give 1, 2, 1 and leave counter at 3.
        /// </summary>
        public int GetOrIncrement(TKey key)
        {
            if (dictionary.TryGetValue(key, out int value))
                return value;
            int newValue = counter;
            counter = counter + 1;
            dictionary[key] = newValue;
            return newValue;
        }

        public int this[TKey key]
        {
            // Throws KeyNotFoundException for a key never added; TryGet is the non-throwing form.
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => dictionary[key];
        }

        public FSharpValueOption<int> TryGet(TKey key)
        {
            if (dictionary.TryGetValue(key, out int value))
                return FSharpValueOption<int>.NewValueSome(value);
            return FSharpValueOption<int>.ValueNone;
        }

        public int Count => dictionary.Count;

        public FSharpValueOption<int> LastAssignedValue
        {
            get
            {
                // Counter still equal to firstValue means no key has been added yet.
                if (counter == firstValue)
                    return FSharpValueOption<int>.ValueNone;
                return FSharpValueOption<int>.NewValueSome(counter - 1);
            }
        }

        /// <summary>
        /// Builds the reverse map, where the key assigned value v sits at index v - firstValue.
        /// This fills every slot only while entries come solely from GetOrIncrement, which keeps
        /// values dense.
        /// </summary>
        public TypedIndexArray<TKey> GetInvertedArray()
        {
            int count = dictionary.Count;
            var result = new TypedIndexArray<TKey>(new TKey[count]);
            foreach (KeyValuePair<TKey, int> kv in dictionary)
            {
                int index = kv.Value - firstValue;
                result.rawArrayUnsafe[index] = kv.Key;
            }
            return result;
        }

        /// <summary>
        /// Enumeration follows the inner Dictionary's order, which is not guaranteed to be value
        /// order; GetInvertedArray gives that order.
        /// </summary>
        IEnumerator<KeyValuePair<TKey, int>> IEnumerable<KeyValuePair<TKey, int>>.GetEnumerator() =>
            ((IEnumerable<KeyValuePair<TKey, int>>)dictionary).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() =>
            ((IEnumerable<KeyValuePair<TKey, int>>)dictionary).GetEnumerator();
    }
}
