/*
 * Declares four serializable message cases, each a subclass of Msg. Each passes its own fixed
 * integer to the Msg base constructor and keeps its payload in read-only fields set once in an
 * internal constructor. Public properties return those fields unchanged.
 */
using static Da.DelayCalculation;
using static Da.Gantt;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Da.Report;
using System;
using Controls;
using static Da.Types;

namespace Da
{
    public static partial class Program
    {
        // The cases this chunk adds beside Da/Program.Msg.CaseTypes.cs (which holds the 19 others it repeated).
        public partial class Msg
        {
            [Serializable]
            public class SetGanttMustAllFiltersMatch : Msg
            {
                internal readonly bool item;
                /// <summary>
                /// The 33 given to the base constructor differs from the numbers the other cases
                /// here pass (34, 35, 41).
                /// </summary>
                internal SetGanttMustAllFiltersMatch(bool item) : base(33) { this.item = item; }
                public bool Item => item;
            }

            [Serializable]
            public class SetGanttFilterIsActive : Msg
            {
                internal readonly BuiltInActivityFilter item1;
                internal readonly bool item2;
                /// <summary>
                /// Item1 and Item2 are stored together, so each message carries one built-in filter
                /// and one flag.
                /// </summary>
                internal SetGanttFilterIsActive(BuiltInActivityFilter item1, bool item2) : base(34) { this.item1 = item1; this.item2 = item2; }
                public BuiltInActivityFilter Item1 => item1;
                public bool Item2 => item2;
            }

            [Serializable]
            public class SetGanttShowExceptionLines : Msg
            {
                internal readonly bool item;
                internal SetGanttShowExceptionLines(bool item) : base(35) { this.item = item; }
                public bool Item => item;
            }

            [Serializable]
            public class OnGanttExportComplete : Msg
            {
                /// <summary>
                /// The payload is nested: a Cancellable wrapper around a value option that holds an
                /// ExportError when present and ValueNone otherwise.
                /// </summary>
                internal readonly Cancellable<FSharpValueOption<Gantt.ExportError>> item;
                internal OnGanttExportComplete(Cancellable<FSharpValueOption<Gantt.ExportError>> item) : base(41) { this.item = item; }
                public Cancellable<FSharpValueOption<Gantt.ExportError>> Item => item;
            }
        }
    }
}
