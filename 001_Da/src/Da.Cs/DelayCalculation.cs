/*
 * Helper function objects for loading parsed schedule snapshots and for the date, calendar and WBS
 * lookups that follow. LoadSnapshot is the core: it turns one snapshot entry into a parsed
 * schedule or a LoadFailure, taking a cached parse when one exists. It adds its timings to two
 * counters that every call shares, under a lock on each counter. The small classes that follow
 * hold no state or one captured value, such as a base date, a lookup array or a snapshot array,
 * and each applies a single projection, predicate, comparison or conversion. ScheduleToSnapshot
 * holds dictionaries, arrays and builders that its own invocations share.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Text.Json;
using Microsoft.Data.Sqlite;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.NativeInterop;
using System.Runtime.InteropServices;
using UtilFs.Collections;
using static Drarotro.Scheduling.Calendars;
using System.Threading;
using Microsoft.FSharp.Control;

namespace Da
{
    public static partial class DelayCalculation
    {
        // =============================================================================================================
        // LOADING
        // =============================================================================================================
        [Serializable]
        internal sealed class SnapshotDateOf : FSharpFunc<SnapshotEntry<Guid, SnapshotToLoad>, DateTime>
        {
            /// <summary>
            /// Reads only the project's data date from the entry; nothing else in the snapshot
            /// affects the result.
            /// </summary>
            public override DateTime Invoke(SnapshotEntry<Guid, SnapshotToLoad> s) => s.snapshot.Project.DataDate;

            /// <summary>
            /// One shared instance is enough because the class has no fields.
            /// </summary>
            internal static readonly SnapshotDateOf Instance = new SnapshotDateOf();
        }


        /// <summary>
        /// The checks run in a fixed order and the first failure is returned: parse or cache read,
        /// then calendars with no work hours, then unsupported advanced features, then dependency
        /// cycles.
        /// </summary>
        [Serializable]
        internal sealed class LoadSnapshot : FSharpFunc<SnapshotEntry<Guid, SnapshotToLoad>, FSharpResult<ParsedEntry<bool, Drarotro.XerParser.Output>, LoadFailure>>
        {
            /// <summary>
            /// Read only for the cached parse lookup; a cache miss does not use it.
            /// </summary>
            public Types.DatabaseMetadata database;
            /// <summary>
            /// Passed only to the parser, so a cached result is returned without checking for
            /// cancellation.
            /// </summary>
            public CancellationToken token;
            public Drarotro.XerParser.Options parseOptions;
            /// <summary>
            /// Running total, in milliseconds, of the time spent converting project info and
            /// reading the cache, summed over every call that shares this ref.
            /// </summary>
            public FSharpRef<long> totalParsedRead;
            /// <summary>
            /// Running total, in milliseconds, of cycle-detection time; it only grows for schedules
            /// that pass the calendar and feature checks.
            /// </summary>
            public FSharpRef<long> totalCycleDetect;

            /// <summary>
            /// Stores the references as given, so both counters are the caller's own ref cells, and
            /// totals from every invocation collect in them.
            /// </summary>
            [DebuggerNonUserCode]
            internal LoadSnapshot(Types.DatabaseMetadata database, CancellationToken token, Drarotro.XerParser.Options parseOptions,
                                  FSharpRef<long> totalParsedRead, FSharpRef<long> totalCycleDetect)
            {
                this.database = database;
                this.token = token;
                this.parseOptions = parseOptions;
                this.totalParsedRead = totalParsedRead;
                this.totalCycleDetect = totalCycleDetect;
            }

            public override FSharpResult<ParsedEntry<bool, Drarotro.XerParser.Output>, LoadFailure> Invoke
                        (    SnapshotEntry<Guid, SnapshotToLoad> s
                        ) {
                // This timing covers project conversion and the cache lookup only; any parse that
                // follows is not counted.
                var sw0 = Stopwatch.StartNew();
                var projectInfo = Helpers.convertToProjectInfo(s.snapshot.Project);
                // The lookup is keyed on the converted project info together with the entry's
                // cacheId, and it returns an option.
                var optCachedOutput = Database.tryReadCachedParsedSchedule(database, projectInfo, s.cacheId);
                sw0.Stop();
                long t0;
                // The lock on the ref cell keeps concurrent loads from losing updates; for
                // example, a total of 120 and a read of 30 ms gives 150.
                lock (totalParsedRead) { t0 = totalParsedRead.contents += sw0.ElapsedMilliseconds; }

                // A cache hit is wrapped as Ok so that both paths reach the same tag match. A miss
                // parses the file with the project's own encoding.
                var xerParsedOutput = optCachedOutput.IsSome
                    ? FSharpResult<Drarotro.XerParser.Output, Drarotro.XerParser.ParseScheduleError>.NewOk(optCachedOutput.Value)
                    : Drarotro.XerParser.ParseSchedule(token, FSharpValueOption<Encoding>.NewValueSome(s.snapshot.Project.FileEncoding), parseOptions, projectInfo);



                // FSharpResult has only Ok and Error tags, so the default branch handles every
                // parse error.
                switch (xerParsedOutput.Tag) {
                    case FSharpResult<Drarotro.XerParser.Output, Drarotro.XerParser.ParseScheduleError>.Tags.Ok : {
                        var xerOutput = xerParsedOutput.ResultValue;
                        // A calendar with no work hours is rejected before feature checks or cycle
                        // detection run.
                        var optHasCalWithNoHours = tryFindCalendarWithNoWorkHours(xerOutput.Schedule);
                        if (optHasCalWithNoHours.IsSome) {
                            var cal = optHasCalWithNoHours.Value;
                            return FSharpResult<ParsedEntry<bool, Drarotro.XerParser.Output>, LoadFailure>.NewError(
                                LoadFailure.NewHasCalendarWithNoWorkHours(cal));
                        }
                        // Cycle detection runs only after the schedule's advanced features are
                        // judged acceptable; otherwise the stats are returned as a failure.
                        if (advancedFeaturesAreAcceptable(xerOutput.Schedule)) {
                            // Restart resets the elapsed time to zero, so the cycle-detection
                            // total excludes the earlier cache-read time.
                            sw0.Restart();
                            var cycle = Drarotro.Scheduling.EngineHelpers.DetectCycle(xerOutput.Schedule);
                            sw0.Stop();
                            lock (totalCycleDetect) { t0 = totalCycleDetect.contents += sw0.ElapsedMilliseconds; }
                            // A detected cycle is carried in HasCycle and stops the load.
                            if (cycle.IsSome) {
                                var e = cycle.Value;
                                return FSharpResult<ParsedEntry<bool, Drarotro.XerParser.Output>, LoadFailure>.NewError(
                                    LoadFailure.NewHasCycle(e));
                            }
                            // On success the snapshot's HasConvertedRdas flag is paired with the
                            // parsed output; the RDA predicates below read this flag together with
                            // the output's resource-dependent activity count.
                            return FSharpResult<ParsedEntry<bool, Drarotro.XerParser.Output>, LoadFailure>.NewOk(
                                new ParsedEntry<bool, Drarotro.XerParser.Output>(s.snapshot.HasConvertedRdas, xerOutput));
                        }
                        else {
                            // The failure carries the scheduling options and the feature stats,
                            // which lets a caller report which features were found.
                            return FSharpResult<ParsedEntry<bool, Drarotro.XerParser.Output>, LoadFailure>.NewError(
                                LoadFailure.NewUsesUnsupportedFeatures(
                                    xerOutput.Schedule.SchedulingOptions, xerOutput.AdvancedFeatureStats));
                        }
                    }
                    default : {
                        // The parser's error value is passed through unchanged inside ParseError.
                        var e = xerParsedOutput.ErrorValue;
                        return FSharpResult<ParsedEntry<bool, Drarotro.XerParser.Output>, LoadFailure>.NewError(
                            LoadFailure.NewParseError(e));
                    }
                }
            }
        }



        /// <summary>
        /// Returns its argument unchanged, for use wherever a function over load results is needed
        /// but no change is wanted.
        /// </summary>
        [Serializable]
        internal sealed class IdentityResult : FSharpFunc<
                    FSharpResult<ParsedEntry<bool, Drarotro.XerParser.Output>,
                    LoadFailure>, FSharpResult<ParsedEntry<bool, Drarotro.XerParser.Output>, LoadFailure>>
        {
            public override FSharpResult<ParsedEntry<bool, Drarotro.XerParser.Output>, LoadFailure> Invoke
                                    (FSharpResult<ParsedEntry<bool, Drarotro.XerParser.Output>, LoadFailure> x) => x;

            internal static readonly IdentityResult Instance = new IdentityResult();
        }


        /// <summary>
        /// True when the schedule has no resource-dependent activities or they are marked
        /// converted; for example, 5 such activities with the flag false gives false, and 0
        /// activities gives true whatever the flag.
        /// </summary>
        [Serializable]
        internal sealed class HasNoUnconvertedRdas : FSharpFunc<ValueTuple<int, ParsedEntry<bool, Drarotro.XerParser.Output>>, bool>
        {
            public override bool Invoke(ValueTuple<int, ParsedEntry<bool, Drarotro.XerParser.Output>> indexed) =>
                indexed.Item2.output.AdvancedFeatureStats.NumResourceDependentActivities == 0 || indexed.Item2.hasConvertedRdas;

            internal static readonly HasNoUnconvertedRdas Instance = new HasNoUnconvertedRdas();
        }


        /// <summary>
        /// Last link in a curried chain of string, int, string, int to string; it only forwards the
        /// final int to the function it wraps.
        /// </summary>
        [Serializable]
        internal sealed class FormatStep4 : FSharpFunc<int, string>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, string> clo4;

            [DebuggerNonUserCode]
            internal FormatStep4(FSharpFunc<int, string> clo4)
            {
                this.clo4 = clo4;
            }

            public override string Invoke(int arg40)
            {
                return this.clo4.Invoke(arg40);
            }
        }


        /// <summary>
        /// Applies the string argument to the wrapped function and wraps what comes back in
        /// FormatStep4.
        /// </summary>
        [Serializable]
        internal sealed class FormatStep3 : FSharpFunc<string, FSharpFunc<int, string>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<int, string>> clo3;

            [DebuggerNonUserCode]
            internal FormatStep3(FSharpFunc<string, FSharpFunc<int, string>> clo3)
            {
                this.clo3 = clo3;
            }

            public override FSharpFunc<int, string> Invoke(string arg30)
            {
                var arg31 = this.clo3.Invoke(arg30);
                return new FormatStep4(arg31);
            }
        }


        /// <summary>
        /// Applies the int argument to the wrapped function and wraps what comes back in
        /// FormatStep3.
        /// </summary>
        [Serializable]
        internal sealed class FormatStep2 : FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, string>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, string>>> clo2;

            [DebuggerNonUserCode]
            internal FormatStep2(FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, string>>> clo2)
            {
                this.clo2 = clo2;
            }

            public override FSharpFunc<string, FSharpFunc<int, string>> Invoke(int arg20)
            {
                var arg21 = this.clo2.Invoke(arg20);
                return new FormatStep3(arg21);
            }
        }


        /// <summary>
        /// Each step applies one argument to the function it wraps and wraps the partial result in
        /// the next step class, so the final string comes from the wrapped function only once all
        /// four arguments are given.
        /// </summary>
        [Serializable]
        internal sealed class FormatStep1 : FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, string>>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, string>>>> clo1;

            [DebuggerNonUserCode]
            internal FormatStep1(FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, string>>>> clo1)
            {
                this.clo1 = clo1;
            }

            public override FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, string>>> Invoke(string arg10)
            {
                var arg11 = this.clo1.Invoke(arg10);
                return new FormatStep2(arg11);
            }
        }



        [Serializable]
        internal sealed partial class SnapshotDateDefault : FSharpFunc<ValueTuple<int, ParsedEntry<bool, Drarotro.XerParser.Output>>, DateTime>
        {
            /// <summary>
            /// Shared instance of this function over indexed parsed entries.
            /// </summary>
            internal static readonly SnapshotDateDefault Instance = new SnapshotDateDefault();
        }


        /// <summary>
        /// Finds the earliest date among a parsed schedule's external predecessor links, looking at
        /// both their early finishes and the data dates of the external projects.
        /// </summary>
        [Serializable]
        internal sealed class EarliestExternalDate : FSharpFunc<ValueTuple<int, ParsedEntry<bool, Drarotro.XerParser.Output>>, DateTime>
        {
            /// <summary>
            /// Indexed by the tuple's first item, so positions must match the indices paired with
            /// the parsed entries.
            /// </summary>
            public SnapshotEntry<Guid, SnapshotToLoad>[] sortedSnapshots;

            [DebuggerNonUserCode]
            internal EarliestExternalDate(SnapshotEntry<Guid, SnapshotToLoad>[] sortedSnapshots)
            {
                this.sortedSnapshots = sortedSnapshots;
            }

            public override DateTime Invoke(ValueTuple<int, ParsedEntry<bool, Drarotro.XerParser.Output>> indexed) {
                // The file projects of the matching snapshot; each relationship's
                // ExternalProjectId is looked up in this collection.
                var projects = sortedSnapshots[indexed.Item1].snapshot.Project.AllFileProjects;

                // Starts at MaxValue, so any date found is smaller; a schedule with no external
                // predecessors returns MaxValue.
                var result = DateTime.MaxValue;
                foreach (var kv in indexed.Item2.output.Schedule.ActivitiesWithExternalPredecessors) {
                    var relationships = kv.Value;
                    for (var j = 0; j < kv.Value.Length; ++j) {
                        var rel = relationships[j];

                        // An early finish counts only when the relationship has one.
                        if (rel.EarlyFinish.IsSome) {
                            var val = rel.EarlyFinish.Value;
                            result = result < val ? result : val;
                        }

                        // The external project's data date counts even when the link has no early
                        // finish; a missing data date becomes MaxValue and so changes nothing. For
                        // example, an early finish on day 10 and a data date on day 3 give day 3.
                        var externalProject = projects[rel.ExternalProjectId];
                        var val2 = UtilFs.ValueOption.getOrElse(DateTime.MaxValue, externalProject.DataDate);
                        result = result < val2 ? result : val2;
                    }
                }

                return result;
            }
        }


        /// <summary>
        /// True only when the schedule has resource-dependent activities and the entry is marked as
        /// having converted them.
        /// </summary>
        [Serializable]
        internal sealed class UsesConvertedRdas : FSharpFunc<ValueTuple<int, ParsedEntry<bool, Drarotro.XerParser.Output>>, bool>
        {
            public override bool Invoke(ValueTuple<int, ParsedEntry<bool, Drarotro.XerParser.Output>> indexed) =>
                    indexed.Item2.output.AdvancedFeatureStats.NumResourceDependentActivities > 0 && indexed.Item2.hasConvertedRdas;

            internal static readonly UsesConvertedRdas Instance = new UsesConvertedRdas();
        }


        /// <summary>
        /// For any non-negative activity count this is the exact opposite of HasNoUnconvertedRdas
        /// on the same input.
        /// </summary>
        [Serializable]
        internal sealed class HasUnconvertedRdas : FSharpFunc<ValueTuple<int, ParsedEntry<bool, Drarotro.XerParser.Output>>, bool>
        {
            public override bool Invoke(ValueTuple<int, ParsedEntry<bool, Drarotro.XerParser.Output>> indexed) =>
                    indexed.Item2.output.AdvancedFeatureStats.NumResourceDependentActivities > 0 && !indexed.Item2.hasConvertedRdas;

            internal static readonly HasUnconvertedRdas Instance = new HasUnconvertedRdas();
        }


        /// <summary>
        /// Takes the first int of a pair and ignores the second.
        /// </summary>
        [Serializable]
        internal sealed class FirstOfPair : FSharpFunc<ValueTuple<int, int>, int>
        {
            public override int Invoke(ValueTuple<int, int> pair) => pair.Item1;

            internal static readonly FirstOfPair Instance = new FirstOfPair();
        }


        /// <summary>
        /// Reduces optional dates to the latest one present: if one side is missing, the other is
        /// returned; if both are missing, the result is ValueNone; if both are present, the later
        /// one is kept.
        /// </summary>
        [Serializable]
        internal sealed class LatestDate : OptimizedClosures.FSharpFunc<FSharpValueOption<DateTime>, FSharpValueOption<DateTime>, FSharpValueOption<DateTime>>
        {
            public override FSharpValueOption<DateTime> Invoke(FSharpValueOption<DateTime> accum, FSharpValueOption<DateTime> cf) {
                var pair = (accum, cf);
                if (pair.Item1.IsSome) {
                    if (pair.Item2.IsSome) {
                        var val = pair.Item2.Value;
                        var earlyStart = pair.Item1.Value;
                        // On equal dates the accumulated value is kept; since the two are equal,
                        // either could be returned.
                        var latest = earlyStart < val ? val : earlyStart;
                        return FSharpValueOption<DateTime>.NewValueSome(latest);
                    }
                    return accum;
                }
                if (pair.Item2.IsSome) {
                    return cf;
                }
                return FSharpValueOption<DateTime>.ValueNone;
            }

            internal static readonly LatestDate Instance = new LatestDate();
        }


        /// <summary>
        /// Returns the project's optional data date exactly as stored, so missing dates stay
        /// ValueNone.
        /// </summary>
        [Serializable]
        internal sealed class ProjectDataDate : FSharpFunc<Types.ProjectInfoSDA, FSharpValueOption<DateTime>>
        {
            public override FSharpValueOption<DateTime> Invoke(Types.ProjectInfoSDA info) => info.DataDate;

            internal static readonly ProjectDataDate Instance = new ProjectDataDate();
        }



        /// <summary>
        /// Applies the same captured domain size to each processed calendar it is given.
        /// </summary>
        [Serializable]
        internal sealed class EnsureCalendarDomain : FSharpFunc<ProcessedCalendar, Unit>
        {
            public int initialCalendarDomainMax;

            [DebuggerNonUserCode]
            internal EnsureCalendarDomain(int initialCalendarDomainMax)
            {
                this.initialCalendarDomainMax = initialCalendarDomainMax;
            }

            public override Unit Invoke(ProcessedCalendar pc) {
                pc.EnsureDomainRealTime(initialCalendarDomainMax);
                // Returning null as Unit is how F# unit is represented on the C# side.
                return null;
            }
        }


        /// <summary>
        /// Pairs each calendar's key, a name and calendar type, with that calendar's id field in a
        /// reference Tuple.
        /// </summary>
        [Serializable]
        internal sealed class CalendarActivityCount : FSharpFunc<KeyValuePair<ValueTuple<string, Drarotro.CalendarType>, Types.UnifiedCalendar>, Tuple<ValueTuple<string, Drarotro.CalendarType>, int>>
        {
            public override
            Tuple<ValueTuple<string, Drarotro.CalendarType>, int> Invoke(
                KeyValuePair<ValueTuple<string, Drarotro.CalendarType>, Types.UnifiedCalendar> kvp) =>
                new Tuple<ValueTuple<string, Drarotro.CalendarType>, int>(kvp.Key, kvp.Value.id);

            internal static readonly CalendarActivityCount Instance = new CalendarActivityCount();
        }


        /// <summary>
        /// Orders WBS node indices by the SeqNum of the nodes they point to in the captured array.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class WbsSeqNumComparer
        {
            public TypedIndexArray<Drarotro.WbsNode> nodes;

            public WbsSeqNumComparer(TypedIndexArray<Drarotro.WbsNode> nodes)
            {
                this.nodes = nodes;
            }

            internal int Invoke(int id1, int id2)
            {
                // Both ids are used directly as array positions, so each must be a valid node
                // index; nodes with equal SeqNum compare as 0.
                var num = this.nodes.rawArrayUnsafe[id1].SeqNum;
                return num.CompareTo(this.nodes.rawArrayUnsafe[id2].SeqNum);
            }
        }


        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal static class StartDateDescendingComparer
        {
            /// <summary>
            /// Compares only the activities' earliestActualFinish values and ignores the
            /// relationship types; negating the result reverses the order, so later values sort
            /// first.
            /// </summary>
            internal static int Invoke(ValueTuple<DelayCalculation.UnificationActivity, Drarotro.RelationshipType> first, ValueTuple<DelayCalculation.UnificationActivity, Drarotro.RelationshipType> second) {
                var a = first.Item1;
                var b = second.Item1;
                var num = a.earliestActualFinish.CompareTo(b.earliestActualFinish);
                return -num;
            }
        }


        /// <summary>
        /// Converts a date to its minute offset from the captured base date through
        /// Calendars.dateTimeToMin.
        /// </summary>
        [Serializable]
        internal sealed class DateTimeToMin1 : FSharpFunc<DateTime, int>
        {
            public DateTime baseDate;

            [DebuggerNonUserCode]
            internal DateTimeToMin1(DateTime baseDate)
            {
                this.baseDate = baseDate;
            }

            public override int Invoke(DateTime dt) => Drarotro.Scheduling.Calendars.dateTimeToMin(this.baseDate, dt);
        }


        /// <summary>
        /// Same conversion as DateTimeToMin1, with its own captured base date.
        /// </summary>
        [Serializable]
        internal sealed class DateTimeToMin2 : FSharpFunc<DateTime, int>
        {
            public DateTime baseDate;

            [DebuggerNonUserCode]
            internal DateTimeToMin2(DateTime baseDate)
            {
                this.baseDate = baseDate;
            }

            public override int Invoke(DateTime dt) => Drarotro.Scheduling.Calendars.dateTimeToMin(this.baseDate, dt);
        }


        /// <summary>
        /// Same conversion as DateTimeToMin1, with its own captured base date.
        /// </summary>
        [Serializable]
        internal sealed class DateTimeToMin3 : FSharpFunc<DateTime, int>
        {
            public DateTime baseDate;

            [DebuggerNonUserCode]
            internal DateTimeToMin3(DateTime baseDate)
            {
                this.baseDate = baseDate;
            }

            public override int Invoke(DateTime dt) => Drarotro.Scheduling.Calendars.dateTimeToMin(this.baseDate, dt);
        }


        /// <summary>
        /// Same conversion as DateTimeToMin1, with its own captured base date.
        /// </summary>
        [Serializable]
        internal sealed class DateTimeToMin4 : FSharpFunc<DateTime, int>
        {
            public DateTime baseDate;

            [DebuggerNonUserCode]
            internal DateTimeToMin4(DateTime baseDate)
            {
                this.baseDate = baseDate;
            }

            public override int Invoke(DateTime dt) => Drarotro.Scheduling.Calendars.dateTimeToMin(this.baseDate, dt);
        }


        [Serializable]
        internal sealed partial class DateTimeToMin5 : FSharpFunc<DateTime, int>
        {
            /// <summary>
            /// Base date that later conversions measure minutes from.
            /// </summary>
            public DateTime baseDate;

            [DebuggerNonUserCode]
            internal DateTimeToMin5(DateTime baseDate)
            {
                this.baseDate = baseDate;
            }
        }


        /// <summary>
        /// Maps a schedule-local calendar id to its global id by array position; an id outside the
        /// array throws IndexOutOfRangeException.
        /// </summary>
        [Serializable]
        internal sealed class CalendarGlobalId1 : FSharpFunc<int, int>
        {
            public int[] calScheduleIdToGlobalId;

            [DebuggerNonUserCode]
            internal CalendarGlobalId1(int[] calScheduleIdToGlobalId)
            {
                this.calScheduleIdToGlobalId = calScheduleIdToGlobalId;
            }

            public override int Invoke(int calScheduleId) => calScheduleIdToGlobalId[calScheduleId];
        }


        /// <summary>
        /// Same array lookup as CalendarGlobalId1.
        /// </summary>
        [Serializable]
        internal sealed class CalendarGlobalId2 : FSharpFunc<int, int>
        {
            public int[] calScheduleIdToGlobalId;

            [DebuggerNonUserCode]
            internal CalendarGlobalId2(int[] calScheduleIdToGlobalId)
            {
                this.calScheduleIdToGlobalId = calScheduleIdToGlobalId;
            }

            public override int Invoke(int calScheduleId) => calScheduleIdToGlobalId[calScheduleId];
        }


        /// <summary>
        /// Same array lookup as CalendarGlobalId1.
        /// </summary>
        [Serializable]
        internal sealed class CalendarGlobalId3 : FSharpFunc<int, int>
        {
            public int[] calScheduleIdToGlobalId;

            [DebuggerNonUserCode]
            internal CalendarGlobalId3(int[] calScheduleIdToGlobalId)
            {
                this.calScheduleIdToGlobalId = calScheduleIdToGlobalId;
            }

            public override int Invoke(int calScheduleId) => calScheduleIdToGlobalId[calScheduleId];
        }


        /// <summary>
        /// Same conversion as DateTimeToMin1, with its own captured base date.
        /// </summary>
        [Serializable]
        internal sealed class DateTimeToMin6 : FSharpFunc<DateTime, int>
        {
            public DateTime baseDate;

            [DebuggerNonUserCode]
            internal DateTimeToMin6(DateTime baseDate)
            {
                this.baseDate = baseDate;
            }

            public override int Invoke(DateTime dt) => Drarotro.Scheduling.Calendars.dateTimeToMin(this.baseDate, dt);
        }


        /// <summary>
        /// Same conversion as DateTimeToMin1, with its own captured base date.
        /// </summary>
        [Serializable]
        internal sealed class DateTimeToMin7 : FSharpFunc<DateTime, int>
        {
            public DateTime baseDate;

            [DebuggerNonUserCode]
            internal DateTimeToMin7(DateTime baseDate)
            {
                this.baseDate = baseDate;
            }

            public override int Invoke(DateTime dt) => Drarotro.Scheduling.Calendars.dateTimeToMin(this.baseDate, dt);
        }


        [Serializable]
        internal sealed partial class ScheduleToSnapshot : OptimizedClosures.FSharpFunc<int, Tuple<Types.ProjectInfoSDA, Drarotro.Schedule>, Tuple<Types.ScheduleSnapshot, TypedIndexArray<int>>>
        {
            /// <summary>
            /// The loaded dataset this function reads from; the fields below are state that its
            /// invocations share.
            /// </summary>
            public DelayCalculation.LoadedDataset dataset;
            public TypedIndexArray<Types.UnifiedCalendar> globalCalendars;
            public TypedIndexArray<Types.UnifiedCalendarVersion> versions;
            /// <summary>
            /// Looks up a global calendar id from a calendar's name and type.
            /// </summary>
            public Dictionary<ValueTuple<string, Drarotro.CalendarType>, int> calendarIdsByNameAndType;
            /// <summary>
            /// Per project, an array that maps schedule-local WBS ids to global ids.
            /// </summary>
            public Dictionary<int, TypedIndexArray<int>> wbsScheduleIdToGlobalIdByProject;
            public Drarotro.Helpers.AutoIncrementDictionary<string> wbsNodeNames;
            public Types.UnifiedWbs globalWbs;
            /// <summary>
            /// Keyed by an int paired with an activity string.
            /// </summary>
            public Drarotro.Helpers.AutoIncrementDictionary<ValueTuple<int, string>> activityNames;
            /// <summary>
            /// Looks up a global activity id from an activity code.
            /// </summary>
            public Dictionary<string, int> globalActIdByActCode;
            /// <summary>
            /// Looks up a global relationship id from a predecessor id, a successor id and a
            /// relationship type, all given as global ids.
            /// </summary>
            public Dictionary<ValueTuple<int, int, Drarotro.RelationshipType>, int> globalRelIdByGlobalActIds;
            public Types.UnifiedNetwork network;
        }
    }
}
