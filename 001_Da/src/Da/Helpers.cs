/*
 * Static helpers that turn scheduling data into display values and small adapters. getLinkStyle
 * picks a link style for one relationship by reading several parallel arrays indexed by
 * relationship id and activity id. Other helpers format durations, relationship types, constraints
 * and activity types as text, and build a ProjectInfoSDA that carries a lookup of every project in
 * the file. The combined constraint printers call the matching early and late helpers, so a change
 * to a date format there affects both the single and the combined text. GlobalNetwork gives span
 * views into the unified network's flat relationship arrays, and Cmd adapts a task that returns an
 * F# Result into an Elmish command.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Da
{
    public static partial class Helpers
    {
        /// <summary>
        /// Indexes relDrivingDateIsActive and relIsDriving by relId, and activities and
        /// actWeakCriticality by predActId and succActId, so every id must be a valid index into
        /// its array. An inactive relationship gives NotActive, an active one that is not driving
        /// gives Inactive, and a driving one gives Red or Yellow from the criticality bits.
        /// </summary>
        public static Shared.LinkStyle getLinkStyle(
            UtilFs.Collections.TypedIndexArray<Drarotro.Scheduling.ActivityInputs> activities,
            UtilFs.Collections.TypedIndexArray<bool> relDrivingDateIsActive,
            UtilFs.Collections.TypedIndexArray<bool> relIsDriving,
            UtilFs.Collections.TypedIndexArray<Drarotro.Scheduling.WeakCriticality> actWeakCriticality,
            int relId,
            Drarotro.RelationshipType relType,
            int predActId, int succActId)
        {
            // This test comes first, so a relationship whose driving date is not active gives
            // NotActive even when relIsDriving is set.
            bool relIsActive = relDrivingDateIsActive.rawArrayUnsafe[relId];
            if (!relIsActive)
            {
                return Shared.LinkStyle.NotActive;
            }
            else if (!relIsDriving.rawArrayUnsafe[relId])
            {
                return Shared.LinkStyle.Inactive;
            }
            else
            {
                // The lambda is built and called at once, so it only reads values captured from
                // the enclosing parameters.
                var getRedLinkStyle = () =>
                {
                    // 12 is 4 | 8, so the successor counts as weakly critical when either of the
                    // two bits that are read below for the predecessor is set.
                    bool succActIsWeaklyCritical = (actWeakCriticality.rawArrayUnsafe[succActId].data & 12) != 0;
                    // The low three bits of predsOffset_activityType are cast to ActivityType, and
                    // the higher bits are ignored.
                    var predActType = (Drarotro.ActivityType)(activities.rawArrayUnsafe[predActId].predsOffset_activityType & 7);
                    // For a start milestone, the finish end of a relationship is treated as its
                    // start: FS becomes SS and FF becomes SF. For a finish milestone, SS becomes
                    // FS and SF becomes FF. Every other activity type keeps relType unchanged.
                    var normalizedRelType = predActType switch
                    {
                        Drarotro.ActivityType.StartMilestone => relType switch
                        {
                            Drarotro.RelationshipType.FS => Drarotro.RelationshipType.SS,
                            Drarotro.RelationshipType.FF => Drarotro.RelationshipType.SF,
                            _ => relType,
                        },
                        Drarotro.ActivityType.FinishMilestone => relType switch
                        {
                            Drarotro.RelationshipType.SS => Drarotro.RelationshipType.FS,
                            Drarotro.RelationshipType.SF => Drarotro.RelationshipType.FF,
                            _ => relType,
                        },
                        _ => relType,
                    };
                    // Bit 4 of the predecessor's mask is read as driveStart and bit 8 as
                    // driveFinish.
                    var mask = actWeakCriticality.rawArrayUnsafe[predActId];
                    bool driveStart = (mask.data & 4) == 4;
                    bool driveFinish = (mask.data & 8) == 8;

                    // FS and FF test driveFinish, and SS and SF test driveStart. Example: the
                    // predecessor is a start milestone with an FS relationship, its mask is 4 and
                    // the successor's mask is 8. FS normalises to SS, driveStart is true and the
                    // successor is weakly critical, so the result is Red. Without the
                    // normalisation, FS would test bit 8, which is clear, and the result would be
                    // Yellow.
                    return normalizedRelType switch
                    {
                        Drarotro.RelationshipType.FS => driveFinish && succActIsWeaklyCritical ? Shared.LinkStyle.Red : Shared.LinkStyle.Yellow,
                        Drarotro.RelationshipType.SS => driveStart && succActIsWeaklyCritical ? Shared.LinkStyle.Red : Shared.LinkStyle.Yellow,
                        Drarotro.RelationshipType.FF => driveFinish && succActIsWeaklyCritical ? Shared.LinkStyle.Red : Shared.LinkStyle.Yellow,
                        Drarotro.RelationshipType.SF => driveStart && succActIsWeaklyCritical ? Shared.LinkStyle.Red : Shared.LinkStyle.Yellow,
                        _ => Shared.LinkStyle.Yellow,
                    };
                };

                return getRedLinkStyle();
            }
        }

        public static Types.ProjectInfoSDA convertToProjectInfoSDA(Drarotro.XerFileProjects fileProjects, Drarotro.ProjectInfo projectInfo)
        {
            // The map holds both normal projects and external stub projects, keyed by XerId, and
            // each call builds a new one.
            var xerIdToProjectInfoMap = new Dictionary<int, Drarotro.ProjectInfo>();
            foreach (Drarotro.ProjectInfo proj in fileProjects.normalProjects)
            {
                // Dictionary.Add throws ArgumentException on a duplicate key, so an XerId repeated
                // within or across the two lists makes the conversion fail.
                xerIdToProjectInfoMap.Add(proj.XerId, proj);
            }

            foreach (Drarotro.ProjectInfo proj in fileProjects.externalStubProjects)
            {
                xerIdToProjectInfoMap.Add(proj.XerId, proj);
            }

            // The arguments are positional, so their order must match the ProjectInfoSDA
            // constructor. DataDate is read through .Value, so it must hold a value.
            return new Types.ProjectInfoSDA(
                projectInfo.XerId,
                projectInfo.ContainingFile,
                projectInfo.FileEncoding,
                projectInfo.ProjectId,
                projectInfo.ProjectName,
                projectInfo.DataDate.Value,
                projectInfo.RawDataDate,
                projectInfo.PlannedStart,
                projectInfo.CurrentFinish,
                projectInfo.MustFinishBy,
                projectInfo.DefaultCalendarXerId,
                projectInfo.CriticalPathType,
                projectInfo.IsExternalStub,
                projectInfo.IsInMergeMode,
                xerIdToProjectInfoMap);
        }

        /// <summary>
        /// Picks the unit by absolute size: under 60 gives working minutes, under one working day
        /// gives hours, and anything else gives days. Hours and days use one optional decimal in
        /// the current culture.
        /// </summary>
        public static string getWorkingDurationString(Drarotro.TimeConversionFactors conversionFactors, int minutes)
        {
            // The absolute value only selects the unit. The printed number keeps its sign, so -45
            // gives "-45 wm".
            var minutesNonneg = Math.Abs(minutes);
            if (minutesNonneg < 60)
            {
                return $"{minutes} wm";
            }
            else if (minutesNonneg < conversionFactors.HoursPerDay * 60)
            {
                // With HoursPerDay 8, 150 minutes is under 480 and prints as "2.5 wh". A whole
                // value drops the decimal, so 120 gives "2 wh".
                return $"{(double)minutes/60:0.#} wh";
            }
            else
            {
                // With HoursPerDay 8, 720 minutes gives 720 / 480 = 1.5, printed "1.5 wd", and 960
                // gives "2 wd".
                return $"{(double)minutes/(conversionFactors.HoursPerDay*60):0.#} wd";
            }
        }

        /// <summary>
        /// Any value other than the four known types throws.
        /// </summary>
        public static string printRelTypeAbbrev(Drarotro.RelationshipType relType) => relType switch
        {
            Drarotro.RelationshipType.SS => "SS",
            Drarotro.RelationshipType.FF => "FF",
            Drarotro.RelationshipType.SF => "SF",
            Drarotro.RelationshipType.FS => "FS",
            _ => throw new Exception("impossible"),
        };

        /// <summary>
        /// The format gives the abbreviated weekday, the day without a leading zero, the
        /// abbreviated month, a two-digit year and a 24-hour time whose hour has no leading zero.
        /// Day and month names follow the current culture.
        /// </summary>
        internal static string printEarlyConstraint(Drarotro.EarlyDateConstraint earlyConstraint) => earlyConstraint switch
        {
            Drarotro.EarlyDateConstraint.StartOnOrAfter{Item: var d} => "Start On Or After " + d.ToString("ddd, d-MMM-yy H:mm"),
            Drarotro.EarlyDateConstraint.FinishOnOrAfter{Item: var d} => "Finish On Or After " + d.ToString("ddd, d-MMM-yy H:mm"),
            _ => throw new Exception("impossible"),
        };

        internal static string printLateConstraint(Drarotro.LateDateConstraint lateConstraint) => lateConstraint switch
        {
            Drarotro.LateDateConstraint.StartOnOrBefore{Item: var d} => "Start On Or Before " + d.ToString("ddd, d-MMM-yy H:mm"),
            Drarotro.LateDateConstraint.FinishOnOrBefore{Item: var d} => "Finish On Or Before " + d.ToString("ddd, d-MMM-yy H:mm"),
            _ => throw new Exception("impossible"),
        };

        /// <summary>
        /// The P6 variants drop the weekday and pad the day and hour to two digits.
        /// </summary>
        internal static string printEarlyConstraintP6(Drarotro.EarlyDateConstraint earlyConstraint) => earlyConstraint switch
        {
            Drarotro.EarlyDateConstraint.StartOnOrAfter{Item: var d} => "Start On Or After " + d.ToString("dd-MMM-yy HH:mm"),
            Drarotro.EarlyDateConstraint.FinishOnOrAfter{Item: var d} => "Finish On Or After " + d.ToString("dd-MMM-yy HH:mm"),
            _ => throw new Exception("impossible"),
        };

        internal static string printLateConstraintP6(Drarotro.LateDateConstraint lateConstraint) => lateConstraint switch
        {
            Drarotro.LateDateConstraint.StartOnOrBefore{Item: var d} => "Start On Or Before " + d.ToString("dd-MMM-yy HH:mm"),
            Drarotro.LateDateConstraint.FinishOnOrBefore{Item: var d} => "Finish On Or Before " + d.ToString("dd-MMM-yy HH:mm"),
            _ => throw new Exception("impossible"),
        };

        /// <summary>
        /// Same dates as printEarlyConstraint, but with a short prefix for the constraint kind.
        /// </summary>
        internal static string printEarlyConstraintAbbrev(Drarotro.EarlyDateConstraint earlyConstraint) => earlyConstraint switch
        {
            Drarotro.EarlyDateConstraint.StartOnOrAfter{Item: var d} => "SOOA " + d.ToString("ddd, d-MMM-yy H:mm"),
            Drarotro.EarlyDateConstraint.FinishOnOrAfter{Item: var d} => "FOOA " + d.ToString("ddd, d-MMM-yy H:mm"),
            _ => throw new Exception("impossible"),
        };

        internal static string printLateConstraintAbbrev(Drarotro.LateDateConstraint lateConstraint) => lateConstraint switch
        {
            Drarotro.LateDateConstraint.StartOnOrBefore{Item: var d} => "SOOB " + d.ToString("ddd, d-MMM-yy H:mm"),
            Drarotro.LateDateConstraint.FinishOnOrBefore{Item: var d} => "FOOB " + d.ToString("ddd, d-MMM-yy H:mm"),
            _ => throw new Exception("impossible"),
        };

        /// <summary>
        /// Each guarded arm must stay above its unguarded twin, because the unguarded one would
        /// otherwise catch the two-part case first. Both combined cases print the early part before
        /// " &amp; " and the late part after it. IsAsLateAsPossible is tested only after every
        /// dated case, and all remaining values fall to "ASAP".
        /// </summary>
        public static string printConstraintAbbrev(Drarotro.ActivityConstraint activityConstraint) => activityConstraint switch
        {
            Drarotro.ActivityConstraint.StartOn{Item: var d} => "SO " + d.ToString("ddd, d-MMM-yy H:mm"),
            Drarotro.ActivityConstraint.FinishOn{Item: var d} => "FO " + d.ToString("ddd, d-MMM-yy H:mm"),
            Drarotro.ActivityConstraint.MandatoryStart{Item: var d} => "MSO " + d.ToString("ddd, d-MMM-yy H:mm"),
            Drarotro.ActivityConstraint.MandatoryFinish{Item: var d} => "MFO " + d.ToString("ddd, d-MMM-yy H:mm"),
            Drarotro.ActivityConstraint.EarlyDate{Item: (var earlyDate, var lateDate)} when lateDate.IsSome => printEarlyConstraintAbbrev(earlyDate) + " & " + printLateConstraintAbbrev(lateDate.Value),
            Drarotro.ActivityConstraint.EarlyDate{Item: (var earlyDate, _)} => printEarlyConstraintAbbrev(earlyDate),
            Drarotro.ActivityConstraint.LateDate{Item: (var lateDate, var earlyDate)} when earlyDate.IsSome => printEarlyConstraintAbbrev(earlyDate.Value) + " & " + printLateConstraintAbbrev(lateDate),
            Drarotro.ActivityConstraint.LateDate{Item: (var lateDate, _)} => printLateConstraintAbbrev(lateDate),
            { IsAsLateAsPossible: true } => "ALAP",
            _ => "ASAP",
        };

        /// <summary>
        /// Same arm order and combination rules as printConstraintAbbrev, but with full wording and
        /// the early and late printers that use full words.
        /// </summary>
        public static string printConstraint(Drarotro.ActivityConstraint activityConstraint) => activityConstraint switch
        {
            Drarotro.ActivityConstraint.StartOn { Item: var d } => "Start On " + d.ToString("ddd, d-MMM-yy H:mm"),
            Drarotro.ActivityConstraint.FinishOn { Item: var d } => "Finish On " + d.ToString("ddd, d-MMM-yy H:mm"),
            Drarotro.ActivityConstraint.MandatoryStart { Item: var d } => "Mandatory Start On " + d.ToString("ddd, d-MMM-yy H:mm"),
            Drarotro.ActivityConstraint.MandatoryFinish { Item: var d } => "Mandatory Finish On " + d.ToString("ddd, d-MMM-yy H:mm"),
            Drarotro.ActivityConstraint.EarlyDate{Item: (var earlyDate, var lateDate)} when lateDate.IsSome => printEarlyConstraint(earlyDate) + " & " + printLateConstraint(lateDate.Value),
            Drarotro.ActivityConstraint.EarlyDate{Item: (var earlyDate, _)} => printEarlyConstraint(earlyDate),
            Drarotro.ActivityConstraint.LateDate{Item: (var lateDate, var earlyDate)} when earlyDate.IsSome => printEarlyConstraint(earlyDate.Value) + " & " + printLateConstraint(lateDate),
            Drarotro.ActivityConstraint.LateDate{Item: (var lateDate, _)} => printLateConstraint(lateDate),
            { IsAsLateAsPossible: true } => "As Late As Possible",
            _ => "As Soon As Possible",
        };

        /// <summary>
        /// Uses the P6 date format. Unlike the other two printers, the fallback arm returns an
        /// empty string.
        /// </summary>
        public static string printConstraintP6(Drarotro.ActivityConstraint activityConstraint) => activityConstraint switch
        {
            Drarotro.ActivityConstraint.StartOn { Item: var d } => "Start On " + d.ToString("dd-MMM-yy HH:mm"),
            Drarotro.ActivityConstraint.FinishOn { Item: var d } => "Finish On " + d.ToString("dd-MMM-yy HH:mm"),
            Drarotro.ActivityConstraint.MandatoryStart { Item: var d } => "Mandatory Start On " + d.ToString("dd-MMM-yy HH:mm"),
            Drarotro.ActivityConstraint.MandatoryFinish { Item: var d } => "Mandatory Finish On " + d.ToString("dd-MMM-yy HH:mm"),
            Drarotro.ActivityConstraint.EarlyDate{Item: (var earlyDate, var lateDate)} when lateDate.IsSome => printEarlyConstraintP6(earlyDate) + " & " + printLateConstraintP6(lateDate.Value),
            Drarotro.ActivityConstraint.EarlyDate{Item: (var earlyDate, _)} => printEarlyConstraintP6(earlyDate),
            Drarotro.ActivityConstraint.LateDate{Item: (var lateDate, var earlyDate)} when earlyDate.IsSome => printEarlyConstraintP6(earlyDate.Value) + " & " + printLateConstraintP6(lateDate),
            Drarotro.ActivityConstraint.LateDate{Item: (var lateDate, _)} => printLateConstraintP6(lateDate),
            { IsAsLateAsPossible: true } => "As Late As Possible",
            _ => "",
        };

        /// <summary>
        /// Unlike printRelTypeAbbrev, an unmatched value gives "Unknown" instead of throwing.
        /// </summary>
        public static string printActivityType(Drarotro.ActivityType activityType) => activityType switch
        {
            Drarotro.ActivityType.TaskDependent => "Task Dependent",
            Drarotro.ActivityType.StartMilestone => "Start Milestone",
            Drarotro.ActivityType.FinishMilestone => "Finish Milestone",
            Drarotro.ActivityType.LevelOfEffort => "Level of Effort",
            Drarotro.ActivityType.WBSSummary => "WBS Summary",
            _ => "Unknown",
        };

        public static class Colors
        {
            public static Shared.Color black { get; } = new Shared.Color(0, 0, 0);
            public static Shared.Color gray { get; } = new Shared.Color(180, 180, 180);
        }

        public partial class CancellationSession : IDisposable
        {
            /// <summary>
            /// The token observed by work that runs under this session.
            /// </summary>
            internal CancellationToken token;
            /// <summary>
            /// An F# unit-to-unit function that the session holds for its dispose step.
            /// </summary>
            internal Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onDispose;
        }

        public partial class CancellationSessionManager
        {
            /// <summary>
            /// The object that the manager uses as a lock.
            /// </summary>
            internal Object sync;
            /// <summary>
            /// Nullable, so code that reads it must handle the case where no source is present.
            /// </summary>
            internal CancellationTokenSource? cts;
        }

        public static class GlobalNetwork
        {
            /// <summary>
            /// Both lookups use the same layout: a per-activity handle gives an offset and count
            /// into one flat relationship array. The span is a view over that array, not a copy.
            /// Its constructor throws ArgumentOutOfRangeException when offset plus count goes past
            /// the array's end.
            /// </summary>
            public static ReadOnlySpan<Types.UnifiedRel> getPredecessors(Types.UnifiedNetwork network, int activity)
            {
                var handle = network.predecessorHandles.rawArrayUnsafe[activity];
                return new ReadOnlySpan<Types.UnifiedRel>(network.predecessorRels.rawArrayUnsafe, handle.offset, handle.count);
            }

            public static ReadOnlySpan<Types.UnifiedRel> getSuccessors(Types.UnifiedNetwork network, int activity)
            {
                var handle = network.successorHandles.rawArrayUnsafe[activity];
                // Successors use their own handle array and flat array, independent of the
                // predecessor pair.
                return new ReadOnlySpan<Types.UnifiedRel>(network.successorRels, handle.offset, handle.count);
            }
        }

        public static class Cmd
        {
            /// <summary>
            /// Returns an Elmish command list that runs getTask when the command is executed, not
            /// when it is created.
            /// </summary>
            public static Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<TMsg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> OfTaskResult<TOk, TErr, TMsg>
                (Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpResult<TOk, TErr>>> getTask,
                Microsoft.FSharp.Core.FSharpFunc<TOk, TMsg> onOk,
                Microsoft.FSharp.Core.FSharpFunc<TErr, TMsg> onErr,
                Microsoft.FSharp.Core.FSharpFunc<Exception, TMsg> onExn)
            {
                // The task is wrapped with AwaitTask and passed to OfAsync.either with null as the
                // F# unit argument. An Error result goes to onErr and an Ok result to onOk. An
                // exception from the task or from either mapper is sent to onExn.
                return Elmish.Cmd.OfAsync.either(
                    Microsoft.FSharp.Core.FuncConvert.FromFunc((Microsoft.FSharp.Core.Unit x) => Microsoft.FSharp.Control.FSharpAsync.AwaitTask(getTask.Invoke(x))),
                    null,
                    Microsoft.FSharp.Core.FuncConvert.FromFunc((Microsoft.FSharp.Core.FSharpResult<TOk, TErr> result) => result.IsError ? onErr.Invoke(result.ErrorValue) : onOk.Invoke(result.ResultValue)),
                    onExn);
            }
        }
    }
}
