/*
 * Holds values built once and shared by timeline display code, plus ordering, hashing and equality
 * helpers for several record and union types. The static constructor fills every readonly field
 * once. Each label becomes a one-element array of bold text that is wrapped in a
 * TimelineNodeDescription, and the constructor also builds empty sentinels, an ordered list of
 * synthetic event kinds, and column headers that pair a short label with tooltip text. The Compare
 * methods order records key by key and stop at the first key that differs; some split the work
 * into a head method and a Tail method that continues after the actCode comparison. The Hash
 * methods fold fields into an int with one repeated shift-and-add step, and the Equals methods
 * check fields in a fixed order and return false at the first mismatch; none of these helpers
 * reads the static fields, and Counter is the only field that is not readonly.
 */
namespace h
{
    /// <summary>
    /// Because the fields are assigned in an explicit static constructor, the runtime runs that
    /// constructor before the first access to any member of the class, so every readonly field
    /// below is already set when another type reads it.
    /// </summary>
    internal static class TimelineStatics
    {
        /// <summary>
        /// DebuggerBrowsable(Never) only hides the field from debugger variable windows and has no
        /// effect at run time. This one instance is built from Int32.MaxValue, Int32.MinValue,
        /// Int32.MaxValue, Int32.MinValue in that argument order, and every reader shares it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.SimulationEventPartition EmptyEventPartition;
        /// <summary>
        /// The one regular-weight fragment, " - " with a space on each side, is kept as a single
        /// TextFragment instead of in an array, unlike the bold labels below.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.Shared.TextFragment DashSeparator;
        /// <summary>
        /// The first and third constructor arguments are the very same NetworkRevisedFragments
        /// array and the second is null, so both text slots of this description point at one shared
        /// array.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.TimelineNodeDescription NetworkRevisedDescription;
        /// <summary>
        /// readonly fixes only the array reference: its element can still be replaced, and that
        /// would change the text shown by this description and by anything else holding the array.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.Shared.TextFragment[] NetworkRevisedFragments;
        /// <summary>
        /// The same pattern as the plain network revision pair, with its own label text; the two
        /// descriptions do not share any array.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.TimelineNodeDescription NetworkRevisedWithInversionDescription;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.Shared.TextFragment[] NetworkRevisedWithInversionFragments;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.TimelineNodeDescription CalendarDefinitionsRevisedDescription;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.Shared.TextFragment[] CalendarDefinitionsRevisedFragments;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.TimelineNodeDescription CalendarAssignmentsRevisedDescription;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.Shared.TextFragment[] CalendarAssignmentsRevisedFragments;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.TimelineNodeDescription ActivityTypesRevisedDescription;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.Shared.TextFragment[] ActivityTypesRevisedFragments;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.TimelineNodeDescription ConstraintsRevisedDescription;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.Shared.TextFragment[] ConstraintsRevisedFragments;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.TimelineNodeDescription SuspendResumeDatesRevisedDescription;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.Shared.TextFragment[] SuspendResumeDatesRevisedFragments;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.TimelineNodeDescription ExternalEarlyStartsUpdatedDescription;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.Shared.TextFragment[] ExternalEarlyStartsUpdatedFragments;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.TimelineNodeDescription ExternalPredecessorsModifiedDescription;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.Shared.TextFragment[] ExternalPredecessorsModifiedFragments;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.TimelineNodeDescription ExternalSuccessorsModifiedDescription;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.Shared.TextFragment[] ExternalSuccessorsModifiedFragments;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.TimelineNodeDescription ActualStartsOverwrittenDescription;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.Shared.TextFragment[] ActualStartsOverwrittenFragments;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.TimelineNodeDescription ActualFinishesOverwrittenDescription;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.Shared.TextFragment[] ActualFinishesOverwrittenFragments;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.TimelineNodeDescription RemainingDurationsRevisedDescription;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.Shared.TextFragment[] RemainingDurationsRevisedFragments;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.TimelineNodeDescription WbsAssignmentsRevisedDescription;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.Shared.TextFragment[] WbsAssignmentsRevisedFragments;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.TimelineNodeDescription ActivitiesRenamedDescription;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.Shared.TextFragment[] ActivitiesRenamedFragments;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.TimelineNodeDescription LagsRevisedDescription;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.Shared.TextFragment[] LagsRevisedFragments;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.TimelineNodeDescription WbsRevisedDescription;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.Shared.TextFragment[] WbsRevisedFragments;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.TimelineNodeDescription WbsNodesRenamedDescription;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.Shared.TextFragment[] WbsNodesRenamedFragments;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.TimelineNodeDescription SchedulingOptionsRevisedDescription;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.Shared.TextFragment[] SchedulingOptionsRevisedFragments;
        /// <summary>
        /// The period pairs are built from the same bold one-element pattern as the revision pairs
        /// above them.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.TimelineNodeDescription PeriodStartDescription;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.Shared.TextFragment[] PeriodStartFragments;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.TimelineNodeDescription PeriodHalfStepDescription;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.Shared.TextFragment[] PeriodHalfStepFragments;
        /// <summary>
        /// The two scheduling-mode labels mirror each other: they hold the same two mode names
        /// around an arrow, in opposite order.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.TimelineNodeDescription SchedulingModeP6ToSdaDescription;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.Shared.TextFragment[] SchedulingModeP6ToSdaFragments;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.TimelineNodeDescription SchedulingModeSdaToP6Description;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.Shared.TextFragment[] SchedulingModeSdaToP6Fragments;
        /// <summary>
        /// The empty pair is built from Array.Empty, so its description holds zero fragments in
        /// both text slots instead of null.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.TimelineNodeDescription EmptyDescription;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.Shared.TextFragment[] EmptyFragments;
        /// <summary>
        /// One List instance shared by every reader; readonly stops the field from being reassigned
        /// but not the list from being changed, so an Add through any reader would show up for all
        /// of them.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static System.Collections.Generic.List<Da.TimelineNode> EmptyTimelineNodes;
        /// <summary>
        /// Holds the synthetic event kinds in the fixed order set in the static constructor;
        /// callers that walk this array see the kinds in that order.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.SyntheticEventKind[] SyntheticEventKinds;
        /// <summary>
        /// The column header fields hold label and tooltip pairs; the number in each type name
        /// matches the number of pairs its constructor takes below (two, three or six).
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.TimelineModule.RevisionGroup2ColumnHeaders ActivityFloatColumnHeaders;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.TimelineModule.RevisionGroup3ColumnHeaders RemainingDurationColumnHeaders;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.TimelineModule.RevisionGroup6ColumnHeaders NetworkRevisionColumnHeaders;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.TimelineModule.RevisionGroup3ColumnHeaders LagColumnHeaders;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static Da.TimelineModule.RevisionGroup2ColumnHeaders ExternalSuccessorColumnHeaders;
        /// <summary>
        /// Like EmptyTimelineNodes, a single shared mutable List, so any change to it is seen by
        /// every reader.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static System.Collections.Generic.List<Controls.SuperListBoxItem> EmptyListBoxItems;
        /// <summary>
        /// The only field that is neither readonly nor set in the static constructor, so it starts
        /// at 0 and keeps whatever value callers store in it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static int Counter;

        /// <summary>
        /// Orders two TargetFinishStats by syntheticPush, then progressPull, then syntheticPull,
        /// then net, and returns -1, 0 or 1 from the first key that differs; the unit argument is
        /// never read.
        /// </summary>
        internal static int CompareTargetFinishStats(Da.TargetFinishStats @this, Da.TargetFinishStats obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            // Each key is compared as (a > b) - (a < b) instead of a - b, so the result stays
            // within -1..1 and cannot overflow: with a = Int32.MinValue and b = 1, a - b would
            // wrap to Int32.MaxValue and report the wrong order, while this form gives 0 - 1 = -1.
            int num = @this.syntheticPush;
            int num2 = obj.syntheticPush;
            int cmp = (num > num2 ? 1 : 0) - (num < num2 ? 1 : 0);
            // Either sign returns at once, so a later key is read only when every earlier key ties
            // exactly.
            if (cmp < 0)
            {
                return cmp;
            }
            if (cmp > 0)
            {
                return cmp;
            }
            // Second key, reached only when syntheticPush ties; for example push 2 / pull 5
            // against push 2 / pull 3 gives cmp = 1 here and returns without looking at the last
            // two keys.
            num = @this.progressPull;
            num2 = obj.progressPull;
            cmp = (num > num2 ? 1 : 0) - (num < num2 ? 1 : 0);
            if (cmp < 0)
            {
                return cmp;
            }
            if (cmp > 0)
            {
                return cmp;
            }
            // Third key, reached only when both of the first two keys tie.
            num = @this.syntheticPull;
            num2 = obj.syntheticPull;
            cmp = (num > num2 ? 1 : 0) - (num < num2 ? 1 : 0);
            if (cmp < 0)
            {
                return cmp;
            }
            if (cmp > 0)
            {
                return cmp;
            }
            // net is the last key, so its sign is returned as is, and 0 here means all four fields
            // are equal.
            num = @this.net;
            num2 = obj.net;
            return (num > num2 ? 1 : 0) - (num < num2 ? 1 : 0);
        }

        /// <summary>
        /// Reads the same four fields in the same order as CompareTargetFinishStats, so the two
        /// methods return the same value for every pair; a change to the key order in one has to be
        /// made in both to keep that true.
        /// </summary>
        internal static int CompareTargetFinishStatsFields(Da.TargetFinishStats @this, Da.TargetFinishStats objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            int num = @this.syntheticPush;
            int num2 = objTemp.syntheticPush;
            int cmp = (num > num2 ? 1 : 0) - (num < num2 ? 1 : 0);
            if (cmp < 0)
            {
                return cmp;
            }
            if (cmp > 0)
            {
                return cmp;
            }
            num = @this.progressPull;
            num2 = objTemp.progressPull;
            cmp = (num > num2 ? 1 : 0) - (num < num2 ? 1 : 0);
            if (cmp < 0)
            {
                return cmp;
            }
            if (cmp > 0)
            {
                return cmp;
            }
            num = @this.syntheticPull;
            num2 = objTemp.syntheticPull;
            cmp = (num > num2 ? 1 : 0) - (num < num2 ? 1 : 0);
            if (cmp < 0)
            {
                return cmp;
            }
            if (cmp > 0)
            {
                return cmp;
            }
            num = @this.net;
            num2 = objTemp.net;
            return (num > num2 ? 1 : 0) - (num < num2 ? 1 : 0);
        }

        /// <summary>
        /// Second half of the ImproperProgressActualProps ordering. The caller passes in n, the
        /// ordinal comparison of actCode, and has already returned when n is negative.
        /// </summary>
        internal static int CompareImproperProgressActualPropsTail(Da.ImproperProgressActualProps @this, Da.ImproperProgressActualProps obj, int n, Microsoft.FSharp.Core.Unit unitVar)
        {
            // n is the raw string.CompareOrdinal result, so a positive value here can have any
            // size, not just 1, and is returned unchanged; callers must test only its sign. When n
            // is 0 the codes tie and comparison moves on to actName.
            if (n > 0)
            {
                return n;
            }
            // Ordinal comparison works on UTF-16 code units, so it ignores culture and is
            // case-sensitive: "B" (66) sorts before "a" (97). A null string sorts before any
            // non-null string, and two nulls tie.
            int i5 = string.CompareOrdinal(@this.actName, obj.actName);
            if (i5 < 0)
            {
                return i5;
            }
            if (i5 > 0)
            {
                return i5;
            }
            // beforeFloat and then afterFloat are plain ints compared with the same overflow-free
            // -1/0/1 step used for the integer keys.
            int num2 = @this.beforeFloat;
            int num3 = obj.beforeFloat;
            int num = (num2 > num3 ? 1 : 0) - (num2 < num3 ? 1 : 0);
            if (num < 0)
            {
                return num;
            }
            if (num > 0)
            {
                return num;
            }
            num2 = @this.afterFloat;
            num3 = obj.afterFloat;
            num = (num2 > num3 ? 1 : 0) - (num2 < num3 ? 1 : 0);
            if (num < 0)
            {
                return num;
            }
            if (num > 0)
            {
                return num;
            }
            // hasImpact is the last key: false maps to 0 and true to 1, so false sorts first; true
            // against false gives 1 - 0 = 1.
            bool num5 = @this.hasImpact;
            bool num6 = obj.hasImpact;
            return (num5 ? 1 : 0) - (num6 ? 1 : 0);
        }

        /// <summary>
        /// Orders by actId, beforeDate, trueBeforeDate, afterDate and actCode here, then through
        /// the Tail method by actName, beforeFloat, afterFloat and hasImpact. isStart is not one of
        /// the keys, so two records that differ only in isStart compare as 0.
        /// </summary>
        internal static int CompareImproperProgressActualProps(Da.ImproperProgressActualProps @this, Da.ImproperProgressActualProps obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            int num = @this.actId;
            int num2 = obj.actId;
            int cmp = (num > num2 ? 1 : 0) - (num < num2 ? 1 : 0);
            if (cmp < 0)
            {
                return cmp;
            }
            if (cmp > 0)
            {
                return cmp;
            }
            // The three date fields are ints and are compared numerically in declaration order:
            // beforeDate, trueBeforeDate, afterDate.
            num = @this.beforeDate;
            num2 = obj.beforeDate;
            cmp = (num > num2 ? 1 : 0) - (num < num2 ? 1 : 0);
            if (cmp < 0)
            {
                return cmp;
            }
            if (cmp > 0)
            {
                return cmp;
            }
            num = @this.trueBeforeDate;
            num2 = obj.trueBeforeDate;
            cmp = (num > num2 ? 1 : 0) - (num < num2 ? 1 : 0);
            if (cmp < 0)
            {
                return cmp;
            }
            if (cmp > 0)
            {
                return cmp;
            }
            num = @this.afterDate;
            num2 = obj.afterDate;
            cmp = (num > num2 ? 1 : 0) - (num < num2 ? 1 : 0);
            if (cmp < 0)
            {
                return cmp;
            }
            if (cmp > 0)
            {
                return cmp;
            }
            // Only a negative actCode result returns here. A zero or positive result goes to the
            // Tail method as n, which returns a positive n unchanged and moves on to actName when
            // n is 0.
            int i5 = string.CompareOrdinal(@this.actCode, obj.actCode);
            if (i5 < 0)
            {
                return i5;
            }
            // Passes null for the unit parameter, which the Tail method never reads.
            return CompareImproperProgressActualPropsTail(@this, obj, i5, null);
        }

        /// <summary>
        /// Covers the same keys as the Tail method from actCode onward, but works out the actCode
        /// comparison itself instead of taking it as a parameter; both paths produce the same sign.
        /// </summary>
        internal static int CompareImproperProgressActualPropsTailFields(Da.ImproperProgressActualProps @this, Da.ImproperProgressActualProps objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            int i5 = string.CompareOrdinal(@this.actCode, objTemp.actCode);
            if (i5 < 0)
            {
                return i5;
            }
            if (i5 > 0)
            {
                return i5;
            }
            // Reached only when the actCode values are ordinally equal, including when both are
            // null.
            i5 = string.CompareOrdinal(@this.actName, objTemp.actName);
            if (i5 < 0)
            {
                return i5;
            }
            if (i5 > 0)
            {
                return i5;
            }
            int num2 = @this.beforeFloat;
            int num3 = objTemp.beforeFloat;
            int num = (num2 > num3 ? 1 : 0) - (num2 < num3 ? 1 : 0);
            if (num < 0)
            {
                return num;
            }
            if (num > 0)
            {
                return num;
            }
            num2 = @this.afterFloat;
            num3 = objTemp.afterFloat;
            num = (num2 > num3 ? 1 : 0) - (num2 < num3 ? 1 : 0);
            if (num < 0)
            {
                return num;
            }
            if (num > 0)
            {
                return num;
            }
            // The same false-before-true rule as in the Tail method decides the last key.
            bool num5 = @this.hasImpact;
            bool num6 = objTemp.hasImpact;
            return (num5 ? 1 : 0) - (num6 ? 1 : 0);
        }

        /// <summary>
        /// Uses the same four integer keys as CompareImproperProgressActualProps and then hands off
        /// to the TailFields method for actCode onward, so both entry points give the same sign for
        /// any pair, and neither looks at isStart.
        /// </summary>
        internal static int CompareImproperProgressActualPropsFields(Da.ImproperProgressActualProps @this, Da.ImproperProgressActualProps objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            int num = @this.actId;
            int num2 = objTemp.actId;
            int cmp = (num > num2 ? 1 : 0) - (num < num2 ? 1 : 0);
            if (cmp < 0)
            {
                return cmp;
            }
            if (cmp > 0)
            {
                return cmp;
            }
            num = @this.beforeDate;
            num2 = objTemp.beforeDate;
            cmp = (num > num2 ? 1 : 0) - (num < num2 ? 1 : 0);
            if (cmp < 0)
            {
                return cmp;
            }
            if (cmp > 0)
            {
                return cmp;
            }
            num = @this.trueBeforeDate;
            num2 = objTemp.trueBeforeDate;
            cmp = (num > num2 ? 1 : 0) - (num < num2 ? 1 : 0);
            if (cmp < 0)
            {
                return cmp;
            }
            if (cmp > 0)
            {
                return cmp;
            }
            num = @this.afterDate;
            num2 = objTemp.afterDate;
            cmp = (num > num2 ? 1 : 0) - (num < num2 ? 1 : 0);
            if (cmp < 0)
            {
                return cmp;
            }
            if (cmp > 0)
            {
                return cmp;
            }
            // The unit argument is passed as null because the callee never reads it.
            return CompareImproperProgressActualPropsTailFields(@this, objTemp, null);
        }

        /// <summary>
        /// Folds the record into one int. It starts from n = 0 and runs from hasImpact back to
        /// actId, the reverse of the comparison order, and mixes in isStart last. Each step sets n
        /// = K + (field + (n &lt;&lt; 6) + (n &gt;&gt; 2)), where K is the same constant every
        /// time.
        /// </summary>
        internal static int HashImproperProgressActualProps(Da.ImproperProgressActualProps @this, Microsoft.FSharp.Core.Unit unitVar)
        {
            int n = 0;
            // First step from n = 0: both shifts give 0, so n becomes K + 1 when hasImpact is true
            // and K when it is false.
            n = -1640531527 + ((@this.hasImpact ? 1 : 0) + ((n << 6) + (n >> 2)));
            // Additions wrap on overflow in C#'s default unchecked context, and n >> 2 is an
            // arithmetic shift that keeps a negative n negative. Because of the shifts, the order
            // in which fields are folded changes the result.
            n = -1640531527 + (@this.afterFloat + ((n << 6) + (n >> 2)));
            n = -1640531527 + (@this.beforeFloat + ((n << 6) + (n >> 2)));
            string obj = @this.actName;
            // A null actName adds 0 instead of throwing. Non-null strings use string.GetHashCode,
            // which is randomized per process on .NET Core and later, so these hashes can differ
            // from one run to the next.
            int num2 = obj == null ? 0 : obj.GetHashCode();
            n = -1640531527 + (num2 + ((n << 6) + (n >> 2)));
            obj = @this.actCode;
            int num4 = obj == null ? 0 : obj.GetHashCode();
            n = -1640531527 + (num4 + ((n << 6) + (n >> 2)));
            // The date fields are added directly as ints, with no separate hashing step.
            n = -1640531527 + (@this.afterDate + ((n << 6) + (n >> 2)));
            n = -1640531527 + (@this.trueBeforeDate + ((n << 6) + (n >> 2)));
            n = -1640531527 + (@this.beforeDate + ((n << 6) + (n >> 2)));
            n = -1640531527 + (@this.actId + ((n << 6) + (n >> 2)));
            // isStart is folded in last, so two records that differ only in isStart get final sums
            // that differ by exactly 1 before wrapping.
            return -1640531527 + ((@this.isStart ? 1 : 0) + ((n << 6) + (n >> 2)));
        }

        /// <summary>
        /// Checks actId, the three dates, actCode, actName, both floats and hasImpact in that order
        /// and returns false at the first mismatch. isStart is not checked here, whereas
        /// EqualsImproperProgressActualProps checks it first.
        /// </summary>
        internal static bool EqualsImproperProgressActualPropsFields(Da.ImproperProgressActualProps @this, Da.ImproperProgressActualProps obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            // The cheap integer tests come before the string tests, so a record with a different
            // id is rejected without any string comparison.
            if (@this.actId == obj.actId)
            {
                if (@this.beforeDate == obj.beforeDate)
                {
                    if (@this.trueBeforeDate == obj.trueBeforeDate)
                    {
                        if (@this.afterDate == obj.afterDate)
                        {
                            // The static string.Equals treats two nulls as equal and a null
                            // against a non-null string as unequal; non-null strings are compared
                            // ordinally.
                            if (string.Equals(@this.actCode, obj.actCode))
                            {
                                if (string.Equals(@this.actName, obj.actName))
                                {
                                    if (@this.beforeFloat == obj.beforeFloat)
                                    {
                                        if (@this.afterFloat == obj.afterFloat)
                                        {
                                            return @this.hasImpact == obj.hasImpact;
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Runs the same nested chain as EqualsImproperProgressActualPropsFields but tests isStart
        /// first, so records that differ only in isStart are unequal here even though the Compare
        /// methods rank them as 0.
        /// </summary>
        internal static bool EqualsImproperProgressActualProps(Da.ImproperProgressActualProps @this, Da.ImproperProgressActualProps obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            if (@this.isStart == obj.isStart)
            {
                if (@this.actId == obj.actId)
                {
                    if (@this.beforeDate == obj.beforeDate)
                    {
                        if (@this.trueBeforeDate == obj.trueBeforeDate)
                        {
                            if (@this.afterDate == obj.afterDate)
                            {
                                if (string.Equals(@this.actCode, obj.actCode))
                                {
                                    if (string.Equals(@this.actName, obj.actName))
                                    {
                                        if (@this.beforeFloat == obj.beforeFloat)
                                        {
                                            if (@this.afterFloat == obj.afterFloat)
                                            {
                                                return @this.hasImpact == obj.hasImpact;
                                            }
                                            return false;
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Second half of the DurationAdjustmentProps ordering. It follows the same contract as the
        /// ImproperProgressActualProps Tail method: n is the actCode comparison, a positive n is
        /// returned as is, and 0 moves on to actName.
        /// </summary>
        internal static int CompareDurationAdjustmentPropsTail(Da.DurationAdjustmentProps @this, Da.DurationAdjustmentProps obj, int n, Microsoft.FSharp.Core.Unit unitVar)
        {
            if (n > 0)
            {
                return n;
            }
            // Ordinal, culture-free comparison of names, with null sorting before any non-null
            // name.
            int i5 = string.CompareOrdinal(@this.actName, obj.actName);
            if (i5 < 0)
            {
                return i5;
            }
            if (i5 > 0)
            {
                return i5;
            }
            // beforeFloat and then afterFloat are compared with the overflow-free sign step.
            int num2 = @this.beforeFloat;
            int num3 = obj.beforeFloat;
            int num = (num2 > num3 ? 1 : 0) - (num2 < num3 ? 1 : 0);
            if (num < 0)
            {
                return num;
            }
            if (num > 0)
            {
                return num;
            }
            num2 = @this.afterFloat;
            num3 = obj.afterFloat;
            num = (num2 > num3 ? 1 : 0) - (num2 < num3 ? 1 : 0);
            if (num < 0)
            {
                return num;
            }
            if (num > 0)
            {
                return num;
            }
            // false sorts before true, and the result is 1, 0 or -1.
            bool num5 = @this.hasImpact;
            bool num6 = obj.hasImpact;
            return (num5 ? 1 : 0) - (num6 ? 1 : 0);
        }

        /// <summary>
        /// Orders by actId, beforeDuration, afterDuration and actCode here, then through the Tail
        /// method by actName, beforeFloat, afterFloat and hasImpact. For example, two rows with the
        /// same actId and beforeDuration 8 and 16 give -1 at the second key.
        /// </summary>
        internal static int CompareDurationAdjustmentProps(Da.DurationAdjustmentProps @this, Da.DurationAdjustmentProps obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            int num = @this.actId;
            int num2 = obj.actId;
            int cmp = (num > num2 ? 1 : 0) - (num < num2 ? 1 : 0);
            if (cmp < 0)
            {
                return cmp;
            }
            if (cmp > 0)
            {
                return cmp;
            }
            // The two durations are ints, compared before afterDuration with the same -1/0/1 step.
            num = @this.beforeDuration;
            num2 = obj.beforeDuration;
            cmp = (num > num2 ? 1 : 0) - (num < num2 ? 1 : 0);
            if (cmp < 0)
            {
                return cmp;
            }
            if (cmp > 0)
            {
                return cmp;
            }
            num = @this.afterDuration;
            num2 = obj.afterDuration;
            cmp = (num > num2 ? 1 : 0) - (num < num2 ? 1 : 0);
            if (cmp < 0)
            {
                return cmp;
            }
            if (cmp > 0)
            {
                return cmp;
            }
            // Only a negative actCode result returns here; zero and positive results go to the
            // Tail method as n.
            int i5 = string.CompareOrdinal(@this.actCode, obj.actCode);
            if (i5 < 0)
            {
                return i5;
            }
            // The Tail method returns the positive case unchanged, so a positive result from this
            // method can be larger than 1.
            return CompareDurationAdjustmentPropsTail(@this, obj, i5, null);
        }

        /// <summary>
        /// Computes the actCode comparison itself and then uses the same remaining keys as the Tail
        /// method; it starts at actCode and does not compare the id or duration keys.
        /// </summary>
        internal static int CompareDurationAdjustmentPropsTailFields(Da.DurationAdjustmentProps @this, Da.DurationAdjustmentProps objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            // Unlike the Tail method, both signs of the actCode comparison return immediately
            // here.
            int i5 = string.CompareOrdinal(@this.actCode, objTemp.actCode);
            if (i5 < 0)
            {
                return i5;
            }
            if (i5 > 0)
            {
                return i5;
            }
            i5 = string.CompareOrdinal(@this.actName, objTemp.actName);
            if (i5 < 0)
            {
                return i5;
            }
            if (i5 > 0)
            {
                return i5;
            }
            int num2 = @this.beforeFloat;
            int num3 = objTemp.beforeFloat;
            int num = (num2 > num3 ? 1 : 0) - (num2 < num3 ? 1 : 0);
            if (num < 0)
            {
                return num;
            }
            if (num > 0)
            {
                return num;
            }
            num2 = @this.afterFloat;
            num3 = objTemp.afterFloat;
            num = (num2 > num3 ? 1 : 0) - (num2 < num3 ? 1 : 0);
            if (num < 0)
            {
                return num;
            }
            if (num > 0)
            {
                return num;
            }
            bool num5 = @this.hasImpact;
            bool num6 = objTemp.hasImpact;
            return (num5 ? 1 : 0) - (num6 ? 1 : 0);
        }

        /// <summary>
        /// Uses the same fold as HashImproperProgressActualProps. It runs from hasImpact back to
        /// actId: afterFloat, beforeFloat, actName, actCode, afterDuration, beforeDuration, in that
        /// order between them.
        /// </summary>
        internal static int HashDurationAdjustmentProps(Da.DurationAdjustmentProps @this, Microsoft.FSharp.Core.Unit unitVar)
        {
            // Starting from 0 means the first step leaves n as K plus the hasImpact bit.
            int n = 0;
            n = -1640531527 + ((@this.hasImpact ? 1 : 0) + ((n << 6) + (n >> 2)));
            n = -1640531527 + (@this.afterFloat + ((n << 6) + (n >> 2)));
            n = -1640531527 + (@this.beforeFloat + ((n << 6) + (n >> 2)));
            // A null actName or actCode adds 0 to the fold instead of throwing.
            string obj = @this.actName;
            int num2 = obj == null ? 0 : obj.GetHashCode();
            n = -1640531527 + (num2 + ((n << 6) + (n >> 2)));
            obj = @this.actCode;
            int num4 = obj == null ? 0 : obj.GetHashCode();
            n = -1640531527 + (num4 + ((n << 6) + (n >> 2)));
            // The durations are added directly as ints; a wrapped sum is still a valid hash.
            n = -1640531527 + (@this.afterDuration + ((n << 6) + (n >> 2)));
            n = -1640531527 + (@this.beforeDuration + ((n << 6) + (n >> 2)));
            // actId goes in last and its result is returned directly, with no extra field after
            // it.
            return -1640531527 + (@this.actId + ((n << 6) + (n >> 2)));
        }

        internal static int CompareRevisionTargetProps(Da.RevisionTargetProps @this, Da.RevisionTargetProps obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            // This is the library's default comparer; CompareRevisionTargetPropsWithComparer runs
            // the same dispatch with a comparer the caller supplies.
            System.Collections.IComparer gcomp = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
            // Only @this.Tag is switched on, and obj is cast to the same case. Both values must
            // therefore carry the same Tag before this is called, or the cast throws
            // InvalidCastException.
            switch (@this.Tag)
            {
                // Tag 1 carries a payload of seven strings.
                case 1:
                    {
                        Da.RevisionTargetProps.ActivityWithExternal left = (Da.RevisionTargetProps.ActivityWithExternal)(object)@this;
                        Da.RevisionTargetProps.ActivityWithExternal right = (Da.RevisionTargetProps.ActivityWithExternal)(object)obj;
                        Da.Fields7<string, string, string, string, string, string, string> item = left.item;
                        Da.Fields7<string, string, string, string, string, string, string> item2 = right.item;
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Da.Fields7<string, string, string, string, string, string, string>>(gcomp, item, item2);
                    }
                // Tag 2 carries five strings.
                case 2:
                    {
                        Da.RevisionTargetProps.Relationship left = (Da.RevisionTargetProps.Relationship)(object)@this;
                        Da.RevisionTargetProps.Relationship right = (Da.RevisionTargetProps.Relationship)(object)obj;
                        Da.Fields5<string, string, string, string, string> item = left.item;
                        Da.Fields5<string, string, string, string, string> item2 = right.item;
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Da.Fields5<string, string, string, string, string>>(gcomp, item, item2);
                    }
                // Tag 3 carries two strings, the same payload shape as the default Activity case.
                case 3:
                    {
                        Da.RevisionTargetProps.WbsNode left = (Da.RevisionTargetProps.WbsNode)(object)@this;
                        Da.RevisionTargetProps.WbsNode right = (Da.RevisionTargetProps.WbsNode)(object)obj;
                        Da.Fields2<string, string> item = left.item;
                        Da.Fields2<string, string> item2 = right.item;
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Da.Fields2<string, string>>(gcomp, item, item2);
                    }
                // Tag 4 carries one string, the same shape as tag 6.
                case 4:
                    {
                        Da.RevisionTargetProps.Calendar left = (Da.RevisionTargetProps.Calendar)(object)@this;
                        Da.RevisionTargetProps.Calendar right = (Da.RevisionTargetProps.Calendar)(object)obj;
                        Da.Fields1<string> item = left.item;
                        Da.Fields1<string> item2 = right.item;
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Da.Fields1<string>>(gcomp, item, item2);
                    }
                // Tag 5 is the only case whose payload is made of ints (four of them), so its
                // ordering is numeric rather than by string.
                case 5:
                    {
                        Da.RevisionTargetProps.StructureChange left = (Da.RevisionTargetProps.StructureChange)(object)@this;
                        Da.RevisionTargetProps.StructureChange right = (Da.RevisionTargetProps.StructureChange)(object)obj;
                        // The payload comparison result is returned unchanged, so its size depends
                        // on the generic comparison, not on this method.
                        Da.Fields4<int, int, int, int> item = left.item;
                        Da.Fields4<int, int, int, int> item2 = right.item;
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Da.Fields4<int, int, int, int>>(gcomp, item, item2);
                    }
                // Tag 6 carries one string, compared the same way as the Calendar case.
                case 6:
                    {
                        Da.RevisionTargetProps.SchedulingOptions left = (Da.RevisionTargetProps.SchedulingOptions)(object)@this;
                        Da.RevisionTargetProps.SchedulingOptions right = (Da.RevisionTargetProps.SchedulingOptions)(object)obj;
                        Da.Fields1<string> item = left.item;
                        Da.Fields1<string> item2 = right.item;
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Da.Fields1<string>>(gcomp, item, item2);
                    }
                // Every Tag outside 1..6, including 0, lands here and is cast to Activity; the
                // cast throws if the value is some other case.
                default:
                    {
                        Da.RevisionTargetProps.Activity left = (Da.RevisionTargetProps.Activity)(object)@this;
                        Da.RevisionTargetProps.Activity right = (Da.RevisionTargetProps.Activity)(object)obj;
                        Da.Fields2<string, string> item = left.item;
                        Da.Fields2<string, string> item2 = right.item;
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Da.Fields2<string, string>>(gcomp, item, item2);
                    }
            }
        }

        /// <summary>
        /// Dispatches exactly like CompareRevisionTargetProps, but passes the caller's comparer
        /// down to the payload comparison instead of GenericComparer; the same-Tag precondition
        /// applies.
        /// </summary>
        internal static int CompareRevisionTargetPropsWithComparer(System.Collections.IComparer comp, Da.RevisionTargetProps @this, Da.RevisionTargetProps objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            // As above, objTemp is cast to @this's case, so a differing Tag throws.
            switch (@this.Tag)
            {
                case 1:
                    {
                        Da.RevisionTargetProps.ActivityWithExternal left = (Da.RevisionTargetProps.ActivityWithExternal)(object)@this;
                        Da.RevisionTargetProps.ActivityWithExternal right = (Da.RevisionTargetProps.ActivityWithExternal)(object)objTemp;
                        Da.Fields7<string, string, string, string, string, string, string> item = left.item;
                        Da.Fields7<string, string, string, string, string, string, string> item2 = right.item;
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Da.Fields7<string, string, string, string, string, string, string>>(comp, item, item2);
                    }
                case 2:
                    {
                        Da.RevisionTargetProps.Relationship left = (Da.RevisionTargetProps.Relationship)(object)@this;
                        Da.RevisionTargetProps.Relationship right = (Da.RevisionTargetProps.Relationship)(object)objTemp;
                        Da.Fields5<string, string, string, string, string> item = left.item;
                        Da.Fields5<string, string, string, string, string> item2 = right.item;
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Da.Fields5<string, string, string, string, string>>(comp, item, item2);
                    }
                case 3:
                    {
                        Da.RevisionTargetProps.WbsNode left = (Da.RevisionTargetProps.WbsNode)(object)@this;
                        Da.RevisionTargetProps.WbsNode right = (Da.RevisionTargetProps.WbsNode)(object)objTemp;
                        Da.Fields2<string, string> item = left.item;
                        Da.Fields2<string, string> item2 = right.item;
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Da.Fields2<string, string>>(comp, item, item2);
                    }
                case 4:
                    {
                        Da.RevisionTargetProps.Calendar left = (Da.RevisionTargetProps.Calendar)(object)@this;
                        Da.RevisionTargetProps.Calendar right = (Da.RevisionTargetProps.Calendar)(object)objTemp;
                        Da.Fields1<string> item = left.item;
                        Da.Fields1<string> item2 = right.item;
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Da.Fields1<string>>(comp, item, item2);
                    }
                case 5:
                    {
                        Da.RevisionTargetProps.StructureChange left = (Da.RevisionTargetProps.StructureChange)(object)@this;
                        Da.RevisionTargetProps.StructureChange right = (Da.RevisionTargetProps.StructureChange)(object)objTemp;
                        Da.Fields4<int, int, int, int> item = left.item;
                        Da.Fields4<int, int, int, int> item2 = right.item;
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Da.Fields4<int, int, int, int>>(comp, item, item2);
                    }
                case 6:
                    {
                        Da.RevisionTargetProps.SchedulingOptions left = (Da.RevisionTargetProps.SchedulingOptions)(object)@this;
                        Da.RevisionTargetProps.SchedulingOptions right = (Da.RevisionTargetProps.SchedulingOptions)(object)objTemp;
                        Da.Fields1<string> item = left.item;
                        Da.Fields1<string> item2 = right.item;
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Da.Fields1<string>>(comp, item, item2);
                    }
                default:
                    {
                        Da.RevisionTargetProps.Activity left = (Da.RevisionTargetProps.Activity)(object)@this;
                        Da.RevisionTargetProps.Activity right = (Da.RevisionTargetProps.Activity)(object)objTemp;
                        Da.Fields2<string, string> item = left.item;
                        Da.Fields2<string, string> item2 = right.item;
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Da.Fields2<string, string>>(comp, item, item2);
                    }
            }
        }

        /// <summary>
        /// Hashes a union value by seeding n with its case number (0 for the default Activity case,
        /// 1 to 6 for the others) and doing one mix step with the payload's hash from the supplied
        /// comparer.
        /// </summary>
        internal static int HashRevisionTargetProps(System.Collections.IEqualityComparer comp, Da.RevisionTargetProps @this, Microsoft.FSharp.Core.Unit unitVar)
        {
            // With n seeded by case, the mix adds (case << 6) + (case >> 2), so payloads with
            // equal hashes in different cases still land apart.
            int n;
            switch (@this.Tag)
            {
                case 1:
                    {
                        Da.RevisionTargetProps.ActivityWithExternal target = (Da.RevisionTargetProps.ActivityWithExternal)(object)@this;
                        // Seed 1 adds 64 + 0, giving K + h + 64, where h is the payload hash.
                        n = 1;
                        Da.Fields7<string, string, string, string, string, string, string> item = target.item;
                        // All arithmetic is unchecked, so a large payload hash plus the offset and
                        // K can wrap without error.
                        n = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Da.Fields7<string, string, string, string, string, string, string>>(comp, item) + ((n << 6) + (n >> 2)));
                        return n;
                    }
                case 2:
                    {
                        Da.RevisionTargetProps.Relationship target = (Da.RevisionTargetProps.Relationship)(object)@this;
                        // Seed 2 adds 128 + 0 = 128.
                        n = 2;
                        Da.Fields5<string, string, string, string, string> item = target.item;
                        n = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Da.Fields5<string, string, string, string, string>>(comp, item) + ((n << 6) + (n >> 2)));
                        return n;
                    }
                case 3:
                    {
                        Da.RevisionTargetProps.WbsNode target = (Da.RevisionTargetProps.WbsNode)(object)@this;
                        // Seed 3 adds 192 + 0 = 192, which keeps a WbsNode apart from an Activity
                        // (offset 0) even though both carry two strings with the same hash h.
                        n = 3;
                        Da.Fields2<string, string> item = target.item;
                        n = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Da.Fields2<string, string>>(comp, item) + ((n << 6) + (n >> 2)));
                        return n;
                    }
                case 4:
                    {
                        Da.RevisionTargetProps.Calendar target = (Da.RevisionTargetProps.Calendar)(object)@this;
                        // Seed 4 adds 256 + 1 = 257.
                        n = 4;
                        Da.Fields1<string> item = target.item;
                        n = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Da.Fields1<string>>(comp, item) + ((n << 6) + (n >> 2)));
                        return n;
                    }
                case 5:
                    {
                        Da.RevisionTargetProps.StructureChange target = (Da.RevisionTargetProps.StructureChange)(object)@this;
                        n = 5;
                        Da.Fields4<int, int, int, int> item = target.item;
                        n = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Da.Fields4<int, int, int, int>>(comp, item) + ((n << 6) + (n >> 2)));
                        return n;
                    }
                case 6:
                    {
                        Da.RevisionTargetProps.SchedulingOptions target = (Da.RevisionTargetProps.SchedulingOptions)(object)@this;
                        // Seed 6 adds 384 + 1 = 385, which keeps SchedulingOptions apart from
                        // Calendar (257) for the same one-string payload hash.
                        n = 6;
                        Da.Fields1<string> item = target.item;
                        n = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Da.Fields1<string>>(comp, item) + ((n << 6) + (n >> 2)));
                        return n;
                    }
                default:
                    {
                        Da.RevisionTargetProps.Activity target = (Da.RevisionTargetProps.Activity)(object)@this;
                        // Seed 0 leaves both shifts at 0, so the Activity case hashes to K + h.
                        n = 0;
                        Da.Fields2<string, string> item = target.item;
                        n = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Da.Fields2<string, string>>(comp, item) + ((n << 6) + (n >> 2)));
                        return n;
                    }
            }
        }

        internal static bool EqualsRevisionTargetPropsWithComparer(Da.RevisionTargetProps @this, Da.RevisionTargetProps obj, System.Collections.IEqualityComparer comp, Microsoft.FSharp.Core.Unit unitVar)
        {
            // Only the payload decides the result once the case is fixed; the Tag itself is not
            // compared again.
            switch (@this.Tag)
            {
                case 1:
                    {
                        Da.RevisionTargetProps.ActivityWithExternal left = (Da.RevisionTargetProps.ActivityWithExternal)(object)@this;
                        Da.RevisionTargetProps.ActivityWithExternal right = (Da.RevisionTargetProps.ActivityWithExternal)(object)obj;
                        Da.Fields7<string, string, string, string, string, string, string> item = left.item;
                        Da.Fields7<string, string, string, string, string, string, string> item2 = right.item;
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Da.Fields7<string, string, string, string, string, string, string>>(comp, item, item2);
                    }
                case 2:
                    {
                        Da.RevisionTargetProps.Relationship left = (Da.RevisionTargetProps.Relationship)(object)@this;
                        Da.RevisionTargetProps.Relationship right = (Da.RevisionTargetProps.Relationship)(object)obj;
                        Da.Fields5<string, string, string, string, string> item = left.item;
                        Da.Fields5<string, string, string, string, string> item2 = right.item;
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Da.Fields5<string, string, string, string, string>>(comp, item, item2);
                    }
                case 3:
                    {
                        Da.RevisionTargetProps.WbsNode left = (Da.RevisionTargetProps.WbsNode)(object)@this;
                        Da.RevisionTargetProps.WbsNode right = (Da.RevisionTargetProps.WbsNode)(object)obj;
                        Da.Fields2<string, string> item = left.item;
                        Da.Fields2<string, string> item2 = right.item;
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Da.Fields2<string, string>>(comp, item, item2);
                    }
                case 4:
                    {
                        Da.RevisionTargetProps.Calendar left = (Da.RevisionTargetProps.Calendar)(object)@this;
                        Da.RevisionTargetProps.Calendar right = (Da.RevisionTargetProps.Calendar)(object)obj;
                        Da.Fields1<string> item = left.item;
                        Da.Fields1<string> item2 = right.item;
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Da.Fields1<string>>(comp, item, item2);
                    }
                case 5:
                    {
                        Da.RevisionTargetProps.StructureChange left = (Da.RevisionTargetProps.StructureChange)(object)@this;
                        Da.RevisionTargetProps.StructureChange right = (Da.RevisionTargetProps.StructureChange)(object)obj;
                        Da.Fields4<int, int, int, int> item = left.item;
                        Da.Fields4<int, int, int, int> item2 = right.item;
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Da.Fields4<int, int, int, int>>(comp, item, item2);
                    }
                case 6:
                    {
                        Da.RevisionTargetProps.SchedulingOptions left = (Da.RevisionTargetProps.SchedulingOptions)(object)@this;
                        Da.RevisionTargetProps.SchedulingOptions right = (Da.RevisionTargetProps.SchedulingOptions)(object)obj;
                        Da.Fields1<string> item = left.item;
                        Da.Fields1<string> item2 = right.item;
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Da.Fields1<string>>(comp, item, item2);
                    }
                default:
                    {
                        Da.RevisionTargetProps.Activity left = (Da.RevisionTargetProps.Activity)(object)@this;
                        Da.RevisionTargetProps.Activity right = (Da.RevisionTargetProps.Activity)(object)obj;
                        Da.Fields2<string, string> item = left.item;
                        Da.Fields2<string, string> item2 = right.item;
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Da.Fields2<string, string>>(comp, item, item2);
                    }
            }
        }

        /// <summary>
        /// The same dispatch as EqualsRevisionTargetPropsWithComparer, but it takes no comparer and
        /// calls F#'s GenericEqualityERIntrinsic on the payloads instead.
        /// </summary>
        internal static bool EqualsRevisionTargetProps(Da.RevisionTargetProps @this, Da.RevisionTargetProps obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            // obj is cast to @this's case, so callers must already know the two Tags match.
            switch (@this.Tag)
            {
                case 1:
                    {
                        Da.RevisionTargetProps.ActivityWithExternal left = (Da.RevisionTargetProps.ActivityWithExternal)(object)@this;
                        Da.RevisionTargetProps.ActivityWithExternal right = (Da.RevisionTargetProps.ActivityWithExternal)(object)obj;
                        Da.Fields7<string, string, string, string, string, string, string> item = left.item;
                        Da.Fields7<string, string, string, string, string, string, string> item2 = right.item;
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Da.Fields7<string, string, string, string, string, string, string>>(item, item2);
                    }
                case 2:
                    {
                        Da.RevisionTargetProps.Relationship left = (Da.RevisionTargetProps.Relationship)(object)@this;
                        Da.RevisionTargetProps.Relationship right = (Da.RevisionTargetProps.Relationship)(object)obj;
                        Da.Fields5<string, string, string, string, string> item = left.item;
                        Da.Fields5<string, string, string, string, string> item2 = right.item;
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Da.Fields5<string, string, string, string, string>>(item, item2);
                    }
                case 3:
                    {
                        Da.RevisionTargetProps.WbsNode left = (Da.RevisionTargetProps.WbsNode)(object)@this;
                        Da.RevisionTargetProps.WbsNode right = (Da.RevisionTargetProps.WbsNode)(object)obj;
                        Da.Fields2<string, string> item = left.item;
                        Da.Fields2<string, string> item2 = right.item;
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Da.Fields2<string, string>>(item, item2);
                    }
                case 4:
                    {
                        Da.RevisionTargetProps.Calendar left = (Da.RevisionTargetProps.Calendar)(object)@this;
                        Da.RevisionTargetProps.Calendar right = (Da.RevisionTargetProps.Calendar)(object)obj;
                        Da.Fields1<string> item = left.item;
                        Da.Fields1<string> item2 = right.item;
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Da.Fields1<string>>(item, item2);
                    }
                case 5:
                    {
                        Da.RevisionTargetProps.StructureChange left = (Da.RevisionTargetProps.StructureChange)(object)@this;
                        Da.RevisionTargetProps.StructureChange right = (Da.RevisionTargetProps.StructureChange)(object)obj;
                        Da.Fields4<int, int, int, int> item = left.item;
                        Da.Fields4<int, int, int, int> item2 = right.item;
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Da.Fields4<int, int, int, int>>(item, item2);
                    }
                case 6:
                    {
                        Da.RevisionTargetProps.SchedulingOptions left = (Da.RevisionTargetProps.SchedulingOptions)(object)@this;
                        Da.RevisionTargetProps.SchedulingOptions right = (Da.RevisionTargetProps.SchedulingOptions)(object)obj;
                        Da.Fields1<string> item = left.item;
                        Da.Fields1<string> item2 = right.item;
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Da.Fields1<string>>(item, item2);
                    }
                default:
                    {
                        Da.RevisionTargetProps.Activity left = (Da.RevisionTargetProps.Activity)(object)@this;
                        Da.RevisionTargetProps.Activity right = (Da.RevisionTargetProps.Activity)(object)obj;
                        Da.Fields2<string, string> item = left.item;
                        Da.Fields2<string, string> item2 = right.item;
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Da.Fields2<string, string>>(item, item2);
                    }
            }
        }

        /// <summary>
        /// Runs once, before any member of the class is first used, and assigns every readonly
        /// field. Each fragments array is assigned before the description that uses it, because a
        /// description built first would capture the field's default null.
        /// </summary>
        static TimelineStatics()
        {
            // The argument pattern alternates extremes: Int32.MaxValue, Int32.MinValue,
            // Int32.MaxValue, Int32.MinValue.
            EmptyEventPartition = new Da.SimulationEventPartition(System.Int32.MaxValue, System.Int32.MinValue, System.Int32.MaxValue, System.Int32.MinValue);
            // Plain " - " text with regular emphasis, unlike the bold labels that follow.
            DashSeparator = new Da.Shared.TextFragment(" - ", Da.Shared.TextFragmentEmphasis.Regular);
            // Each label array holds exactly one bold fragment.
            NetworkRevisedFragments = new Da.Shared.TextFragment[] { new Da.Shared.TextFragment("Network Revised", Da.Shared.TextFragmentEmphasis.Bold) };
            // The description stores the same array in both text slots with null between them; the
            // other bold descriptions below follow this pattern.
            NetworkRevisedDescription = new Da.TimelineNodeDescription(NetworkRevisedFragments, null, NetworkRevisedFragments);
            NetworkRevisedWithInversionFragments = new Da.Shared.TextFragment[] { new Da.Shared.TextFragment("Network Revised with Inversion", Da.Shared.TextFragmentEmphasis.Bold) };
            NetworkRevisedWithInversionDescription = new Da.TimelineNodeDescription(NetworkRevisedWithInversionFragments, null, NetworkRevisedWithInversionFragments);
            CalendarDefinitionsRevisedFragments = new Da.Shared.TextFragment[] { new Da.Shared.TextFragment("Calendar Definitions Revised", Da.Shared.TextFragmentEmphasis.Bold) };
            CalendarDefinitionsRevisedDescription = new Da.TimelineNodeDescription(CalendarDefinitionsRevisedFragments, null, CalendarDefinitionsRevisedFragments);
            CalendarAssignmentsRevisedFragments = new Da.Shared.TextFragment[] { new Da.Shared.TextFragment("Calendar Assignments Revised", Da.Shared.TextFragmentEmphasis.Bold) };
            CalendarAssignmentsRevisedDescription = new Da.TimelineNodeDescription(CalendarAssignmentsRevisedFragments, null, CalendarAssignmentsRevisedFragments);
            ActivityTypesRevisedFragments = new Da.Shared.TextFragment[] { new Da.Shared.TextFragment("Activity Types Revised", Da.Shared.TextFragmentEmphasis.Bold) };
            ActivityTypesRevisedDescription = new Da.TimelineNodeDescription(ActivityTypesRevisedFragments, null, ActivityTypesRevisedFragments);
            ConstraintsRevisedFragments = new Da.Shared.TextFragment[] { new Da.Shared.TextFragment("Constraints Revised", Da.Shared.TextFragmentEmphasis.Bold) };
            ConstraintsRevisedDescription = new Da.TimelineNodeDescription(ConstraintsRevisedFragments, null, ConstraintsRevisedFragments);
            SuspendResumeDatesRevisedFragments = new Da.Shared.TextFragment[] { new Da.Shared.TextFragment("Suspend/Resume Dates Revised", Da.Shared.TextFragmentEmphasis.Bold) };
            SuspendResumeDatesRevisedDescription = new Da.TimelineNodeDescription(SuspendResumeDatesRevisedFragments, null, SuspendResumeDatesRevisedFragments);
            ExternalEarlyStartsUpdatedFragments = new Da.Shared.TextFragment[] { new Da.Shared.TextFragment("External Early Starts Updated", Da.Shared.TextFragmentEmphasis.Bold) };
            ExternalEarlyStartsUpdatedDescription = new Da.TimelineNodeDescription(ExternalEarlyStartsUpdatedFragments, null, ExternalEarlyStartsUpdatedFragments);
            ExternalPredecessorsModifiedFragments = new Da.Shared.TextFragment[] { new Da.Shared.TextFragment("External Predecessors Modified", Da.Shared.TextFragmentEmphasis.Bold) };
            ExternalPredecessorsModifiedDescription = new Da.TimelineNodeDescription(ExternalPredecessorsModifiedFragments, null, ExternalPredecessorsModifiedFragments);
            ExternalSuccessorsModifiedFragments = new Da.Shared.TextFragment[] { new Da.Shared.TextFragment("External Successors Modified", Da.Shared.TextFragmentEmphasis.Bold) };
            ExternalSuccessorsModifiedDescription = new Da.TimelineNodeDescription(ExternalSuccessorsModifiedFragments, null, ExternalSuccessorsModifiedFragments);
            ActualStartsOverwrittenFragments = new Da.Shared.TextFragment[] { new Da.Shared.TextFragment("Actual Starts Overwritten", Da.Shared.TextFragmentEmphasis.Bold) };
            ActualStartsOverwrittenDescription = new Da.TimelineNodeDescription(ActualStartsOverwrittenFragments, null, ActualStartsOverwrittenFragments);
            ActualFinishesOverwrittenFragments = new Da.Shared.TextFragment[] { new Da.Shared.TextFragment("Actual Finishes Overwritten", Da.Shared.TextFragmentEmphasis.Bold) };
            ActualFinishesOverwrittenDescription = new Da.TimelineNodeDescription(ActualFinishesOverwrittenFragments, null, ActualFinishesOverwrittenFragments);
            RemainingDurationsRevisedFragments = new Da.Shared.TextFragment[] { new Da.Shared.TextFragment("Remaining Durations Revised", Da.Shared.TextFragmentEmphasis.Bold) };
            RemainingDurationsRevisedDescription = new Da.TimelineNodeDescription(RemainingDurationsRevisedFragments, null, RemainingDurationsRevisedFragments);
            WbsAssignmentsRevisedFragments = new Da.Shared.TextFragment[] { new Da.Shared.TextFragment("WBS Assignments Revised", Da.Shared.TextFragmentEmphasis.Bold) };
            WbsAssignmentsRevisedDescription = new Da.TimelineNodeDescription(WbsAssignmentsRevisedFragments, null, WbsAssignmentsRevisedFragments);
            ActivitiesRenamedFragments = new Da.Shared.TextFragment[] { new Da.Shared.TextFragment("Activities Renamed", Da.Shared.TextFragmentEmphasis.Bold) };
            ActivitiesRenamedDescription = new Da.TimelineNodeDescription(ActivitiesRenamedFragments, null, ActivitiesRenamedFragments);
            LagsRevisedFragments = new Da.Shared.TextFragment[] { new Da.Shared.TextFragment("Lags Revised", Da.Shared.TextFragmentEmphasis.Bold) };
            LagsRevisedDescription = new Da.TimelineNodeDescription(LagsRevisedFragments, null, LagsRevisedFragments);
            WbsRevisedFragments = new Da.Shared.TextFragment[] { new Da.Shared.TextFragment("WBS Revised", Da.Shared.TextFragmentEmphasis.Bold) };
            WbsRevisedDescription = new Da.TimelineNodeDescription(WbsRevisedFragments, null, WbsRevisedFragments);
            WbsNodesRenamedFragments = new Da.Shared.TextFragment[] { new Da.Shared.TextFragment("WBS Nodes Renamed", Da.Shared.TextFragmentEmphasis.Bold) };
            WbsNodesRenamedDescription = new Da.TimelineNodeDescription(WbsNodesRenamedFragments, null, WbsNodesRenamedFragments);
            SchedulingOptionsRevisedFragments = new Da.Shared.TextFragment[] { new Da.Shared.TextFragment("Scheduling Options Revised", Da.Shared.TextFragmentEmphasis.Bold) };
            SchedulingOptionsRevisedDescription = new Da.TimelineNodeDescription(SchedulingOptionsRevisedFragments, null, SchedulingOptionsRevisedFragments);
            PeriodStartFragments = new Da.Shared.TextFragment[] { new Da.Shared.TextFragment("Period Start", Da.Shared.TextFragmentEmphasis.Bold) };
            PeriodStartDescription = new Da.TimelineNodeDescription(PeriodStartFragments, null, PeriodStartFragments);
            PeriodHalfStepFragments = new Da.Shared.TextFragment[] { new Da.Shared.TextFragment("Period Half-Step", Da.Shared.TextFragmentEmphasis.Bold) };
            PeriodHalfStepDescription = new Da.TimelineNodeDescription(PeriodHalfStepFragments, null, PeriodHalfStepFragments);
            // The arrow is a literal non-ASCII character inside the string, so the source file's
            // encoding has to preserve it.
            SchedulingModeP6ToSdaFragments = new Da.Shared.TextFragment[] { new Da.Shared.TextFragment("Scheduling Mode: P6 → SDA", Da.Shared.TextFragmentEmphasis.Bold) };
            SchedulingModeP6ToSdaDescription = new Da.TimelineNodeDescription(SchedulingModeP6ToSdaFragments, null, SchedulingModeP6ToSdaFragments);
            SchedulingModeSdaToP6Fragments = new Da.Shared.TextFragment[] { new Da.Shared.TextFragment("Scheduling Mode: SDA → P6", Da.Shared.TextFragmentEmphasis.Bold) };
            SchedulingModeSdaToP6Description = new Da.TimelineNodeDescription(SchedulingModeSdaToP6Fragments, null, SchedulingModeSdaToP6Fragments);
            // Array.Empty returns one cached zero-length array per element type, so this field and
            // every other caller of Array.Empty<TextFragment> share the same instance.
            EmptyFragments = System.Array.Empty<Da.Shared.TextFragment>();
            // Built only after EmptyFragments is set, so both text slots hold the zero-length
            // array instead of null.
            EmptyDescription = new Da.TimelineNodeDescription(EmptyFragments, null, EmptyFragments);
            // A new, empty list; it is not wrapped read-only.
            EmptyTimelineNodes = new System.Collections.Generic.List<Da.TimelineNode>();
            // Eighteen kinds in a fixed order. This order does not match the order of the
            // description fields above; for example, ForecastDurationChangedKind comes before
            // SuspendResumeChangedKind here.
            SyntheticEventKinds = new Da.SyntheticEventKind[] { Da.SyntheticEventKind.StructureChangedKind, Da.SyntheticEventKind.StructureInvertedKind, Da.SyntheticEventKind.CalendarEditedKind, Da.SyntheticEventKind.CalendarReassignedKind, Da.SyntheticEventKind.ActivityTypeChangedKind, Da.SyntheticEventKind.ConstraintChangedKind, Da.SyntheticEventKind.ActualStartImproperlyChangedKind, Da.SyntheticEventKind.ActualFinishImproperlyChangedKind, Da.SyntheticEventKind.ForecastDurationChangedKind, Da.SyntheticEventKind.SuspendResumeChangedKind, Da.SyntheticEventKind.ActivityExternalEarlyStartChangedKind, Da.SyntheticEventKind.ActivityExternalPredecessorModifiedKind, Da.SyntheticEventKind.ActivityWbsNodeChangedKind, Da.SyntheticEventKind.ActivityNameChangedKind, Da.SyntheticEventKind.LagChangedKind, Da.SyntheticEventKind.WbsNodeAddedOrRemovedKind, Da.SyntheticEventKind.WbsNodeNameChangedKind, Da.SyntheticEventKind.SchedulingOptionChangedKind };
            // Two pairs, each a short label followed by its tooltip text: fb and fa, the total
            // float before and after revision in rounded hours.
            ActivityFloatColumnHeaders = new Da.TimelineModule.RevisionGroup2ColumnHeaders("fb", "Float Before: the amount of total float (in rounded hours) that the activity had before schedule revisions were applied", "fa", "Float After: the amount of total float (in rounded hours) that the activity had after schedule revisions were applied");
            RemainingDurationColumnHeaders = new Da.TimelineModule.RevisionGroup3ColumnHeaders("fb", "Float Before: the amount of total float (in rounded hours) that the activity had before schedule revisions were applied", "fa", "Float After: the amount of total float (in rounded hours) that the activity had after schedule revisions were applied", "Δ\u2009dur", "Δ\u2009dur: the amount (in rounded hours) that the remaining duration increased. A positive delta means that the activity's RD was revised upward, a negative delta downard.");
            // Six pairs: activities added and removed, relationships added and removed, then the
            // smallest float before and after across the batch and its immediate neighbours.
            NetworkRevisionColumnHeaders = new Da.TimelineModule.RevisionGroup6ColumnHeaders("+act", "Activities Added: the number of activities added in this network revision batch", "-act", "Activities Removed: the number of activities removed in this network revision batch", "+rel", "Relationships Added: the number of relationships added in this network revision batch", "-rel", "Relationships Removed: the number of relationships removed in this network revision batch", "fb", "Float Before: the smallest amount of total float (in rounded hours) that any activity in this revision batch (as well as immediate predecessor and successor activities) had before schedule revisions were applied", "fa", "Float After: the smallest amount of total float (in rounded hours) that any activity in this revision batch (as well as immediate predecessor and successor activities) had after schedule revisions were applied");
            // Three pairs like RemainingDurationColumnHeaders, with the tooltips worded for
            // relationship lag instead of activity duration.
            LagColumnHeaders = new Da.TimelineModule.RevisionGroup3ColumnHeaders("fb", "Float Before: the the amount of total float (in rounded hours) that the relationship lag had before schedule revisions were applied", "fa", "Float After: the the amount of total float (in rounded hours) that the relationship lag had after schedule revisions were applied", "Δ\u2009dur", "Δ\u2009dur: the amount (in hours) that the lag duration increased. A positive delta means that the activity's lag was revised upward, a negative delta downard.");
            // Two float pairs, with tooltips worded for the non-external successor activity.
            ExternalSuccessorColumnHeaders = new Da.TimelineModule.RevisionGroup2ColumnHeaders("fb", "Float Before: the the amount of total float (in rounded hours) that the non-external (successor) activity had before schedule revisions were applied", "fa", "Float After: the the amount of total float (in rounded hours) that the non-external (successor) activity lag had after schedule revisions were applied");
            // The last field assigned; like EmptyTimelineNodes, a single mutable list shared by
            // all readers.
            EmptyListBoxItems = new System.Collections.Generic.List<Controls.SuperListBoxItem>();
        }
    }
}
