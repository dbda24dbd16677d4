/*
 * Sets up shared lookup values and limits once, in the type's static constructor, before any field
 * here is read. It fills in a parallelism cap, a CRLF byte pair, a table of option labels and two
 * key arrays. It also creates two collections that start empty. The ten label keys split into
 * seven schedule keys and three project keys, and the two arrays together hold exactly those ten
 * keys. The readonly modifier pins only the references, so items added to FileErrors or
 * ProjectNameLookup are seen by every reader of these fields.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Da.StartupCode
{
    internal static class ScheduleMerge
    {
        /// <summary>
        /// Scales with the machine: ten times the logical processor count, so eight processors give
        /// 80.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly int ParallelismLimit;

        /// <summary>
        /// Starts empty; entries are added by code that reads this shared list.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly List<Da.ScheduleMerge.FileErrorCollection> FileErrors;

        /// <summary>
        /// Holds carriage return (13) then line feed (10), a Windows line ending as raw bytes.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly byte[] NewLineBytes;

        /// <summary>
        /// Maps each of the ten option keys listed in ScheduleOptionKeys and ProjectOptionKeys to
        /// its display label.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly IDictionary<string, string> OptionDisplayNames;

        /// <summary>
        /// Starts empty, so every lookup misses until entries are added.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Dictionary<Da.ScheduleMerge.ProjNameLookupKey, string> ProjectNameLookup;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly string[] ProjectOptionKeys;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly string[] ScheduleOptionKeys;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int InitState;

        /// <summary>
        /// The runtime runs this once per application domain, before the first access to any of
        /// these static fields.
        /// </summary>
        static ScheduleMerge()
        {
            int num = 10 * System.Environment.ProcessorCount;
            ParallelismLimit = num;
            FileErrors = new List<Da.ScheduleMerge.FileErrorCollection>();
            byte[] bytes = new byte[] { 13, 10 };
            NewLineBytes = bytes;
            Tuple<string, string> tuple = new Tuple<string, string>("sched_use_expect_end_flag", "Use Expected Finish Dates");
            Tuple<string, string> tuple2 = new Tuple<string, string>("sched_use_project_end_date_for_float", "Use Project Finish Date to Calculate Float");
            Tuple<string, string> tuple3 = new Tuple<string, string>("sched_setplantoforecast", "Set Planned to Forecast");
            Tuple<string, string> tuple4 = new Tuple<string, string>("sched_progress_override", "Progress Override");
            Tuple<string, string> tuple5 = new Tuple<string, string>("sched_retained_logic", "Retained Logic");
            Tuple<string, string> tuple6 = new Tuple<string, string>("enable_multiple_longest_path_calc", "Calculate Multiple Critical Paths");
            Tuple<string, string> tuple7 = new Tuple<string, string>("level_float_thrs_cnt", "Calculate Multiple Float Paths");
            Tuple<string, string> item = new Tuple<string, string>("allow_neg_act_flag", "Allow Negative Actual Units");
            Tuple<string, string> item2 = new Tuple<string, string>("critical_drtn_hr_cnt", "Threshold Float for Critical Activities");
            Tuple<string, string> item3 = new Tuple<string, string>("use_project_baseline_flag", "Use Project Baseline for Variance");
            // Builds the list back to front: each Cons puts one pair in front of the list built so
            // far. The finished list therefore runs from tuple to item3, matching the order they
            // are declared above.
            FSharpList<Tuple<string, string>> tail = FSharpList<Tuple<string, string>>.Empty;
            FSharpList<Tuple<string, string>> tail2 = FSharpList<Tuple<string, string>>.Cons(item3, tail);
            FSharpList<Tuple<string, string>> tail3 = FSharpList<Tuple<string, string>>.Cons(item2, tail2);
            FSharpList<Tuple<string, string>> tail4 = FSharpList<Tuple<string, string>>.Cons(item, tail3);
            FSharpList<Tuple<string, string>> tail5 = FSharpList<Tuple<string, string>>.Cons(tuple7, tail4);
            FSharpList<Tuple<string, string>> tail6 = FSharpList<Tuple<string, string>>.Cons(tuple6, tail5);
            FSharpList<Tuple<string, string>> tail7 = FSharpList<Tuple<string, string>>.Cons(tuple5, tail6);
            FSharpList<Tuple<string, string>> tail8 = FSharpList<Tuple<string, string>>.Cons(tuple4, tail7);
            FSharpList<Tuple<string, string>> tail9 = FSharpList<Tuple<string, string>>.Cons(tuple3, tail8);
            FSharpList<Tuple<string, string>> tail10 = FSharpList<Tuple<string, string>>.Cons(tuple2, tail9);
            FSharpList<Tuple<string, string>> source = FSharpList<Tuple<string, string>>.Cons(tuple, tail10);
            // The F# dict helper returns a read-only dictionary, so trying to add or change an
            // entry through the IDictionary interface is rejected.
            IDictionary<string, string> dictionary = ExtraTopLevelOperators.CreateDictionary<string, string>((IEnumerable<Tuple<string, string>>)source);
            OptionDisplayNames = dictionary;
            Dictionary<Da.ScheduleMerge.ProjNameLookupKey, string> dictionary2 = new Dictionary<Da.ScheduleMerge.ProjNameLookupKey, string>();
            ProjectNameLookup = dictionary2;
            // These are the last three keys in the label table, in the same order.
            string[] array = new string[3] { "allow_neg_act_flag", "critical_drtn_hr_cnt", "use_project_baseline_flag" };
            ProjectOptionKeys = array;
            // These are the first seven keys in the label table, in the same order.
            string[] array2 = new string[7] { "sched_use_expect_end_flag", "sched_use_project_end_date_for_float", "sched_setplantoforecast", "sched_progress_override", "sched_retained_logic", "enable_multiple_longest_path_calc", "level_float_thrs_cnt" };
            ScheduleOptionKeys = array2;
        }
    }
}
