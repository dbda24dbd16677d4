/*
 * Holds the view-side state of a scheduling dataset and turns schedule data into display models.
 * SimulationSettings and its change-notifying view model carry the simulation options, and
 * getSimulationParameterDefaults supplies fallback values read from database global settings.
 * DatasetModel gathers one dataset's settings, schedule, timeline, network, Gantt and find state,
 * and answers vertex hover queries by handing itself to VertexHoverData.forNode. The structurally
 * compared records check fields in declaration order and hash them in reverse order with a
 * shift-and-add mix, so a field added to one side must be added to the other. GlobalActivityViews
 * serves a searchable list whose row 0 is kept in every query result, and TimeColorer maps dates
 * to per-month colors and labels. VertexHoverData builds activity and activity-chain view models,
 * choosing a color and labels from the network view's colors mode and from the schedule's floats,
 * constraints, WBS nodes and calendars.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Input;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Drarotro;
using Drarotro.Scheduling;
using static Drarotro.Scheduling.Calendars;
using static Drarotro.Scheduling.Engine;
using UtilFs.Collections;
using Da.Shared;
using Controls;
using static Da.Report.Core;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;
using static Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions;

namespace Da
{
    using static Types;
    using static WbsTrees;
    using static Trees;
    using static DelayCalculation;
    using static TimelineModule;

    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class Annotations {
        /// <summary>
        /// Hash behind ScheduleElementViews.GetHashCode(comp). It folds the seven fields in reverse
        /// of their declaration order, timeColorer first and activityViews last, which covers the
        /// same seven fields the equality methods compare. GlobalActivityViews and TimeColorer
        /// declare no hash of their own, so those two contribute reference-based hashes, and two
        /// views built separately from identical data will usually hash differently. The arithmetic
        /// is unchecked, so large intermediate values wrap instead of throwing.
        /// </summary>
        internal static int hashScheduleElementViews(IEqualityComparer comp, ScheduleElementViews @this, Unit unitVar)
        {
            // The running hash starts at zero, so the first step reduces to the constant plus the
            // field's hash: with a timeColorer hash of 5, h becomes -1640531527 + 5 = -1640531522.
            // Every later step mixes the previous value in by shifting it left six and right two
            // and adding both before the constant.
            int h = 0;
            h = -1640531527 + (GenericHashWithComparerIntrinsic<TimeColorer>(comp, @this.timeColorer) + ((h << 6) + (h >> 2)));
            h = -1640531527 + (GenericHashWithComparerIntrinsic<WbsNodeView>(comp, @this.rootWbsNodeView) + ((h << 6) + (h >> 2)));
            h = -1640531527 + (GenericHashWithComparerIntrinsic<TypedIndexArray<WbsTrees.WbsNodeView>>(comp, @this.wbsNodeViews) + ((h << 6) + (h >> 2)));
            h = -1640531527 + (GenericHashWithComparerIntrinsic<CalendarView[]>(comp, @this.sortedCalendarViews) + ((h << 6) + (h >> 2)));
            h = -1640531527 + (GenericHashWithComparerIntrinsic<ActivityConstraintView[]>(comp, @this.constraintViews) + ((h << 6) + (h >> 2)));
            h = -1640531527 + (GenericHashWithComparerIntrinsic<TypedIndexArray<CalendarView>>(comp, @this.calendarViews) + ((h << 6) + (h >> 2)));
            // activityViews is folded last, so it only affects the final mixing step; reordering
            // these lines changes every hash value but leaves equality untouched.
            h = -1640531527 + (GenericHashWithComparerIntrinsic<GlobalActivityViews>(comp, @this.activityViews) + ((h << 6) + (h >> 2)));
            return h;
        }

        /// <summary>
        /// Hash behind SimulationSettings.GetHashCode(comp), folding the eight record fields from
        /// settingsVM back to target with the same shift-and-add step as the other hashes. Booleans
        /// contribute 1 or 0, the double goes through generic hashing, and the mode, handle and
        /// target use their own comparer-aware GetHashCode. Every field that
        /// equalsSimulationSettingsWithComparer compares is included, which keeps equal settings
        /// hashing alike.
        /// </summary>
        internal static int hashSimulationSettings(IEqualityComparer comp, SimulationSettings @this, Unit unitVar)
        {
            int h = 0;
            h = -1640531527 + (GenericHashWithComparerIntrinsic<SimulationSettingsVM>(comp, @this.settingsVM) + ((h << 6) + (h >> 2)));
            // A true flag adds 1 and a false one adds 0 to the mixed previous value; starting from
            // h = 0, for instance, a true flag would give -1640531527 + 1, and the later steps
            // spread that one-unit difference through the bits.
            h = -1640531527 + ((@this.createSyntheticActuals ? 1 : 0) + ((h << 6) + (h >> 2)));
            h = -1640531527 + ((@this.treatIrregularActualsAsProgress ? 1 : 0) + ((h << 6) + (h >> 2)));
            h = -1640531527 + ((@this.activityProgressMode).GetHashCode(comp) + ((h << 6) + (h >> 2)));
            h = -1640531527 + (GenericHashWithComparerIntrinsic<double>(comp, @this.nearCriticalMaxHours) + ((h << 6) + (h >> 2)));
            h = -1640531527 + ((@this.isEditingNearCritical ? 1 : 0) + ((h << 6) + (h >> 2)));
            // The constant is loaded before the handle is copied to a local; the step is the same
            // formula as the others, only split across lines.
            int i2 = -1640531527;
            Da.Shared.ElementHandle handle = @this.targetHandle;
            h = i2 + (handle.GetHashCode(comp) + ((h << 6) + (h >> 2)));
            // target, the first record field, is mixed in last, closing the reverse-order fold.
            h = -1640531527 + ((@this.target).GetHashCode(comp) + ((h << 6) + (h >> 2)));
            return h;
        }

        /// <summary>
        /// Comparer-aware equality used by SimulationSettings.Equals(SimulationSettings,
        /// IEqualityComparer). Fields are checked in declaration order and the first mismatch
        /// returns false. target and targetHandle use their plain Equals, while
        /// activityProgressMode and settingsVM receive comp, and the double gets explicit NaN
        /// handling. The field set must stay the same as in hashSimulationSettings so that equal
        /// records hash alike.
        /// </summary>
        internal static bool equalsSimulationSettingsWithComparer(SimulationSettings @this, SimulationSettings obj, IEqualityComparer comp, Unit unitVar)
        {
            // target is compared with its own Equals rather than comp, so a caller-supplied
            // comparer has no effect on this field.
            if (!@this.target.Equals(obj.target))
            {
                return false;
            }

            Da.Shared.ElementHandle handle = @this.targetHandle;
            Da.Shared.ElementHandle otherHandle = obj.targetHandle;
            if (!handle.Equals(otherHandle))
            {
                return false;
            }

            if (@this.isEditingNearCritical != obj.isEditingNearCritical)
            {
                return false;
            }

            double nm = @this.nearCriticalMaxHours;
            double nm2 = obj.nearCriticalMaxHours;
            // Two hours values are equal when == holds or when both are NaN. For NaN and NaN, ==
            // fails, nm != nm is true and !(nm2 == nm2) is true, so they match; for 1.0 and NaN,
            // == fails and nm != nm is false, so they differ. This keeps a record with a NaN limit
            // equal to itself.
            if (!(((nm == nm2) ? true : ((nm != nm) ? (!(nm2 == nm2)) : false))))
            {
                return false;
            }

            // The mode is compared with comp, unlike target and targetHandle above, so a
            // caller-supplied comparer takes part only from this field onward.
            Simulation.ActivityProgressMode apm = @this.activityProgressMode;
            Simulation.ActivityProgressMode apm2 = obj.activityProgressMode;
            if (!apm.Equals(apm2, comp))
            {
                return false;
            }

            if (@this.treatIrregularActualsAsProgress != obj.treatIrregularActualsAsProgress)
            {
                return false;
            }

            if (@this.createSyntheticActuals != obj.createSyntheticActuals)
            {
                return false;
            }

            // settingsVM is the final check and goes through FSharp.Core generic equality with
            // comp, so the outcome depends on what equality SimulationSettingsVM provides.
            return GenericEqualityWithComparerIntrinsic<SimulationSettingsVM>(comp, @this.settingsVM, obj.settingsVM);
        }

        /// <summary>
        /// Hue values prepared by AnnotationsStartup; the getter returns that stored array each
        /// time, so a caller that writes into it changes what every later reader sees.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        internal static double[] hues
        {
            get
            {
                return AnnotationsStartup.hues;
            }
        }

        /// <summary>
        /// Reads the simulation defaults stored as global settings in the given database and falls
        /// back to fixed values when a setting is absent or fails to deserialize. Each setting
        /// follows the same pipe: tryReadGlobalSetting yields an optional string, ValueOption.Bind
        /// runs the deserializer only when a string is present, and getOrElse supplies the
        /// fallback. The result is a positional tuple whose layout differs from the order the
        /// settings are read in, so callers must unpack it by position.
        /// </summary>
        public static Tuple<bool, int, Simulation.ActivityProgressMode, Drarotro.Scheduling.Engine.BackwardPassTarget, bool> getSimulationParameterDefaults(
            Types.DatabaseMetadata database
        ) {
            // The activity progress mode falls back to RDReductions both when the setting is
            // missing and when its text deserializes to ValueNone, so an unreadable stored value
            // behaves exactly like no value.
            var defaultAPM = UtilFs.ValueOption.getOrElse(
                Simulation.ActivityProgressMode.RDReductions,
                Microsoft.FSharp.Core.ValueOption.Bind(FuncConvert.FromFunc<string, FSharpValueOption<Simulation.ActivityProgressMode>>(str => Serialization.ActivityProgressMode.deserialize(str)), Database.tryReadGlobalSetting(database, "default activity progress mode (RD changes)"))
            );
            // Treating irregular actuals as progress defaults to true when the setting is absent
            // or is not a recognised boolean.
            var defaultIrregActuals = UtilFs.ValueOption.getOrElse(
                true,
                Microsoft.FSharp.Core.ValueOption.Bind(FuncConvert.FromFunc<string, FSharpValueOption<bool>>(str => Serialization.Bool.deserialize(str)), Database.tryReadGlobalSetting(database, "default treat irregular actuals as progress"))
            );
            // Synthetic actuals default to false under the same rules.
            var defaultSyntheticActuals = UtilFs.ValueOption.getOrElse(
                false,
                Microsoft.FSharp.Core.ValueOption.Bind(FuncConvert.FromFunc<string, FSharpValueOption<bool>>(str => Serialization.Bool.deserialize(str)), Database.tryReadGlobalSetting(database, "default create synthetic actuals"))
            );
            // Tuple layout: Item1 synthetic actuals, Item2 a fixed 0, Item3 the progress mode,
            // Item4 the backward-pass target fixed at ProjectFinish, Item5 the irregular-actuals
            // flag. Only Items 1, 3 and 5 come from the database; when none of the three settings
            // is stored the result is (false, 0, RDReductions, ProjectFinish, true).
            return new Tuple<bool, int, Simulation.ActivityProgressMode, Drarotro.Scheduling.Engine.BackwardPassTarget, bool>(
                defaultSyntheticActuals,
                0,
                defaultAPM,
                Drarotro.Scheduling.Engine.BackwardPassTarget.ProjectFinish,
                defaultIrregActuals
            );
        }

        /// <summary>
        /// Maps each activity type to its display text. The six named cases cover the labels; any
        /// other value, such as an integer cast to ActivityType outside those cases, falls to the
        /// default and shows Unknown rather than throwing.
        /// </summary>
        public static string getActivityTypeLabel(ActivityType activityType)
        {
            switch (activityType)
            {
                case ActivityType.TaskDependent:
                    return "Task Dependent";
                case ActivityType.StartMilestone:
                    return "Start Milestone";
                case ActivityType.FinishMilestone:
                    return "Finish Milestone";
                case ActivityType.LevelOfEffort:
                    return "Level of Effort";
                case ActivityType.WBSSummary:
                    return "WBS Summary";
                case ActivityType.ResourceDependent:
                    return "Resource Dependent";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Equality without a caller comparer, used by
        /// SimulationSettings.Equals(SimulationSettings). It checks the same fields in the same
        /// order as equalsSimulationSettingsWithComparer, but the mode uses its parameterless
        /// Equals and settingsVM goes through FSharp.Core's equivalence-relation equality instead
        /// of a supplied comparer. The NaN rule for nearCriticalMaxHours is spelled out step by
        /// step below.
        /// </summary>
        internal static bool equalsSimulationSettings(SimulationSettings @this, SimulationSettings obj, Unit unitVar)
        {
            if (!@this.target.Equals(obj.target))
            {
                return false;
            }

            if (!@this.targetHandle.Equals(obj.targetHandle))
            {
                return false;
            }

            if (@this.isEditingNearCritical != obj.isEditingNearCritical)
            {
                return false;
            }

            // a == b covers ordinary equal values; a != a is true only for NaN, and then the pair
            // matches only if b is NaN too. Example: a = 8.0 and b = 8.0 give true at once, while
            // a = NaN and b = 8.0 set c to !(true), which is false.
            double a = @this.nearCriticalMaxHours;
            double b = obj.nearCriticalMaxHours;
            bool c;
            if (a == b)
            {
                c = true;
            }
            else if (a != a)
            {
                c = !(b == b);
            }
            else
            {
                c = false;
            }

            if (!(c))
            {
                return false;
            }

            // Unlike the comparer form, the mode here uses its parameterless Equals.
            if (!@this.activityProgressMode.Equals(obj.activityProgressMode))
            {
                return false;
            }

            if (@this.treatIrregularActualsAsProgress != obj.treatIrregularActualsAsProgress)
            {
                return false;
            }

            if (@this.createSyntheticActuals != obj.createSyntheticActuals)
            {
                return false;
            }

            // FSharp.Core's ER (equivalence relation) equality, under which NaN equals NaN, the
            // same rule applied by hand to the hours above.
            return GenericEqualityERIntrinsic<SimulationSettingsVM>(@this.settingsVM, obj.settingsVM);
        }

        /// <summary>
        /// Fixed colors for each constraint kind, read by constraintColorAndLabel when the network
        /// view colors activities by constraint. The values are held in AnnotationsStartup and
        /// every getter just forwards to the stored Color.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Module)]
        public static class ActivityConstraintColors
        {
            /// <summary>
            /// Color for As Soon As Possible, which is also the fallback for every constraint that
            /// constraintColorAndLabel does not name and that is not As Late As Possible.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Value)]
            public static Color asap { get { return AnnotationsStartup.asap; } }

            [CompilationMapping(SourceConstructFlags.Value)]
            public static Color startOn { get { return AnnotationsStartup.startOn; } }

            [CompilationMapping(SourceConstructFlags.Value)]
            public static Color finishOn { get { return AnnotationsStartup.finishOn; } }

            [CompilationMapping(SourceConstructFlags.Value)]
            public static Color mandatoryStartOn { get { return AnnotationsStartup.mandatoryStartOn; } }

            [CompilationMapping(SourceConstructFlags.Value)]
            public static Color mandatoryFinishOn { get { return AnnotationsStartup.mandatoryFinishOn; } }

            [CompilationMapping(SourceConstructFlags.Value)]
            public static Color startOnOrAfter { get { return AnnotationsStartup.startOnOrAfter; } }

            [CompilationMapping(SourceConstructFlags.Value)]
            public static Color finishOnOrAfter { get { return AnnotationsStartup.finishOnOrAfter; } }

            [CompilationMapping(SourceConstructFlags.Value)]
            public static Color startOnOrBefore { get { return AnnotationsStartup.startOnOrBefore; } }

            [CompilationMapping(SourceConstructFlags.Value)]
            public static Color finishOnOrBefore { get { return AnnotationsStartup.finishOnOrBefore; } }

            /// <summary>
            /// Color used only for As Late As Possible.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Value)]
            public static Color alap { get { return AnnotationsStartup.alap; } }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.ObjectType)]
        public partial class SetDefaultsCommand : ICommand
        {
            /// <summary>
            /// Settings view model the command acts on, paired with the database metadata it was
            /// created for.
            /// </summary>
            internal SimulationSettingsVM vm;
            internal Types.DatabaseMetadata database;
            /// <summary>
            /// Event source whose delegate type, EventHandler, matches ICommand's CanExecuteChanged
            /// event.
            /// </summary>
            internal FSharpEvent<EventHandler, EventArgs> ev;
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.ObjectType)]
        public partial class SimulationSettingsVM : INotifyPropertyChanged
        {
            /// <summary>
            /// Values the view model started with. HasUpdates compares the current values against
            /// these three fields, so changing them moves the baseline that edits are measured
            /// from.
            /// </summary>
            internal bool initialUseSyntheticActuals;
            internal bool initialTreatIrregularActualsAsProgress;
            internal Simulation.ActivityProgressMode initialActivityProgressMode;
            /// <summary>
            /// Raises PropertyChanged; the interface event accessors below add and remove handlers
            /// on its published event, and every setter triggers it after storing the new value.
            /// </summary>
            internal FSharpEvent<PropertyChangedEventHandler, PropertyChangedEventArgs> ev;
            internal SetDefaultsCommand setDefaultsCommand;
            /// <summary>
            /// Current values bound to the editing UI; each setter compares against its field
            /// before storing and notifies only on a real change.
            /// </summary>
            internal Simulation.ActivityProgressMode activityProgressMode;
            internal bool treatIrregularActualsAsProgress;
            internal bool useSyntheticActuals;
            /// <summary>
            /// Default values; DivergesFromDefaults compares the current values against these
            /// three.
            /// </summary>
            internal Simulation.ActivityProgressMode defaultActivityProgressMode;
            internal bool defaultTreatIrregularActualsAsProgress;
            internal bool defaultUseSyntheticActuals;
            /// <summary>
            /// Initialization counter. Every property and both event accessors call FailInit while
            /// it is below 1, so any access before construction has raised it reaches FailInit.
            /// </summary>
            internal int init;
            /// <summary>
            /// Command exposed to bindings; the stored instance is returned, so every read yields
            /// the same object.
            /// </summary>
            public SetDefaultsCommand SetDefaultsCommand
            {
                get
                {
                    if (this.init < 1) { FailInit(); }
                    return this.setDefaultsCommand;
                }
            }

            /// <summary>
            /// True when any of the three current values differs from its starting value. Example:
            /// a start of RDReductions, false, false against current values RDReductions, true,
            /// false fails the mode check and then returns true on the irregular-actuals check.
            /// Every setter of a current value raises a change for this property so bindings
            /// re-read it.
            /// </summary>
            public bool HasUpdates
            {
                get
                {
                    if (this.init < 1) { FailInit(); }
                    // The mode is checked before the two flags, so a mode change returns true
                    // without reading them.
                    if (!GenericEqualityERIntrinsic<Simulation.ActivityProgressMode>(this.activityProgressMode, this.initialActivityProgressMode))
                    {
                        return true;
                    }

                    if (this.treatIrregularActualsAsProgress != this.initialTreatIrregularActualsAsProgress)
                    {
                        return true;
                    }

                    return this.useSyntheticActuals != this.initialUseSyntheticActuals;
                }
            }

            /// <summary>
            /// The same three comparisons as HasUpdates but against the default values, so it can
            /// flip when either side changes; both the current and the default setters notify it.
            /// </summary>
            public bool DivergesFromDefaults
            {
                get
                {
                    if (this.init < 1) { FailInit(); }
                    if (!GenericEqualityERIntrinsic<Simulation.ActivityProgressMode>(this.defaultActivityProgressMode, this.activityProgressMode))
                    {
                        return true;
                    }

                    if (this.defaultTreatIrregularActualsAsProgress != this.treatIrregularActualsAsProgress)
                    {
                        return true;
                    }

                    return this.defaultUseSyntheticActuals != this.useSyntheticActuals;
                }
            }

            /// <summary>
            /// Current progress mode. The setter stores and notifies only when the value changes;
            /// assigning the same mode raises nothing.
            /// </summary>
            public Simulation.ActivityProgressMode ActivityProgressMode
            {
                get
                {
                    if (this.init < 1) { FailInit(); }
                    return this.activityProgressMode;
                }
                set
                {
                    if (this.init < 1) { FailInit(); }
                    // ER equality on the mode makes reassigning an equal value a no-op, which
                    // keeps the radio-style setters below from re-raising events when an option is
                    // set again.
                    if (!GenericEqualityERIntrinsic<Simulation.ActivityProgressMode>(this.activityProgressMode, value))
                    {
                        // The field is written before any event fires, so handlers that read
                        // HasUpdates or the Is flags already see the new mode.
                        this.activityProgressMode = value;
                        // Six notifications follow because five other properties are derived from
                        // this field: the three radio flags, HasUpdates and DivergesFromDefaults.
                        // A new property that reads activityProgressMode needs its own
                        // notification here.
                        this.ev.Trigger(this, new PropertyChangedEventArgs("ActivityProgressMode"));
                        this.ev.Trigger(this, new PropertyChangedEventArgs("IsActivityProgressModeAllRDChanges"));
                        this.ev.Trigger(this, new PropertyChangedEventArgs("IsActivityProgressModeRDReductions"));
                        this.ev.Trigger(this, new PropertyChangedEventArgs("IsActivityProgressModeCappedRDReductions"));
                        // HasUpdates and DivergesFromDefaults are raised after the radio flags,
                        // once the stored mode is final.
                        this.ev.Trigger(this, new PropertyChangedEventArgs("HasUpdates"));
                        this.ev.Trigger(this, new PropertyChangedEventArgs("DivergesFromDefaults"));
                        return;
                    }
                }
            }

            /// <summary>
            /// Radio-button view of the mode. The getter tests for AllRDChanges; the setter acts
            /// only on true, so clearing this option leaves the mode as it is and the switch
            /// happens when another option is set true.
            /// </summary>
            public bool IsActivityProgressModeAllRDChanges
            {
                get
                {
                    if (this.init < 1) { FailInit(); }
                    return GenericEqualityERIntrinsic<Simulation.ActivityProgressMode>(this.activityProgressMode, Da.Simulation.ActivityProgressMode.AllRDChanges);
                }
                set
                {
                    // Writes go through the ActivityProgressMode property rather than the field,
                    // so its change check and notifications apply.
                    var vm = this;
                    if (this.init < 1) { FailInit(); }
                    if (value)
                    {
                        vm.ActivityProgressMode = Da.Simulation.ActivityProgressMode.AllRDChanges;
                    }
                }
            }

            /// <summary>
            /// Radio-button view of RDReductions, following the same true-only setter rule as
            /// IsActivityProgressModeAllRDChanges.
            /// </summary>
            public bool IsActivityProgressModeRDReductions
            {
                get
                {
                    if (this.init < 1) { FailInit(); }
                    return GenericEqualityERIntrinsic<Simulation.ActivityProgressMode>(this.activityProgressMode, Da.Simulation.ActivityProgressMode.RDReductions);
                }
                set
                {
                    var vm = this;
                    if (this.init < 1) { FailInit(); }
                    if (value)
                    {
                        vm.ActivityProgressMode = Da.Simulation.ActivityProgressMode.RDReductions;
                    }
                }
            }

            /// <summary>
            /// Radio-button view of CappedRDReductions, with the same true-only setter rule.
            /// </summary>
            public bool IsActivityProgressModeCappedRDReductions
            {
                get
                {
                    if (this.init < 1) { FailInit(); }
                    return GenericEqualityERIntrinsic<Simulation.ActivityProgressMode>(this.activityProgressMode, Da.Simulation.ActivityProgressMode.CappedRDReductions);
                }
                set
                {
                    var vm = this;
                    if (this.init < 1) { FailInit(); }
                    if (value)
                    {
                        vm.ActivityProgressMode = Da.Simulation.ActivityProgressMode.CappedRDReductions;
                    }
                }
            }

            /// <summary>
            /// Default progress mode. Changing it notifies its three read-only flags and
            /// DivergesFromDefaults but not HasUpdates, since HasUpdates never reads the defaults.
            /// </summary>
            public Simulation.ActivityProgressMode DefaultActivityProgressMode
            {
                get
                {
                    if (this.init < 1) { FailInit(); }
                    return this.defaultActivityProgressMode;
                }
                set
                {
                    if (this.init < 1) { FailInit(); }
                    // Same change guard as the current mode: an equal default raises no events.
                    if (!GenericEqualityERIntrinsic<Simulation.ActivityProgressMode>(this.defaultActivityProgressMode, value))
                    {
                        this.defaultActivityProgressMode = value;
                        this.ev.Trigger(this, new PropertyChangedEventArgs("DefaultActivityProgressMode"));
                        this.ev.Trigger(this, new PropertyChangedEventArgs("IsDefaultActivityProgressModeAllRDChanges"));
                        this.ev.Trigger(this, new PropertyChangedEventArgs("IsDefaultActivityProgressModeRDReductions"));
                        this.ev.Trigger(this, new PropertyChangedEventArgs("IsDefaultActivityProgressModeCappedRDReductions"));
                        // DivergesFromDefaults is notified last, after the flags, once the new
                        // default is stored.
                        this.ev.Trigger(this, new PropertyChangedEventArgs("DivergesFromDefaults"));
                        return;
                    }
                }
            }

            /// <summary>
            /// Read-only flags for the default mode, each comparing defaultActivityProgressMode
            /// with one mode by ER equality; exactly one of the three is true when the default is
            /// one of these modes.
            /// </summary>
            public bool IsDefaultActivityProgressModeAllRDChanges
            {
                get
                {
                    if (this.init < 1) { FailInit(); }
                    return GenericEqualityERIntrinsic<Simulation.ActivityProgressMode>(this.defaultActivityProgressMode, Da.Simulation.ActivityProgressMode.AllRDChanges);
                }
            }

            public bool IsDefaultActivityProgressModeRDReductions
            {
                get
                {
                    if (this.init < 1) { FailInit(); }
                    return GenericEqualityERIntrinsic<Simulation.ActivityProgressMode>(this.defaultActivityProgressMode, Da.Simulation.ActivityProgressMode.RDReductions);
                }
            }

            public bool IsDefaultActivityProgressModeCappedRDReductions
            {
                get
                {
                    if (this.init < 1) { FailInit(); }
                    return GenericEqualityERIntrinsic<Simulation.ActivityProgressMode>(this.defaultActivityProgressMode, Da.Simulation.ActivityProgressMode.CappedRDReductions);
                }
            }

            /// <summary>
            /// Current irregular-actuals flag; a real change notifies itself, HasUpdates and
            /// DivergesFromDefaults, and an equal value raises nothing.
            /// </summary>
            public bool TreatIrregularActualsAsProgress
            {
                get
                {
                    if (this.init < 1) { FailInit(); }
                    return this.treatIrregularActualsAsProgress;
                }
                set
                {
                    if (this.init < 1) { FailInit(); }
                    // Plain inequality on the booleans acts as the change guard.
                    if (this.treatIrregularActualsAsProgress != value)
                    {
                        this.treatIrregularActualsAsProgress = value;
                        this.ev.Trigger(this, new PropertyChangedEventArgs("TreatIrregularActualsAsProgress"));
                        this.ev.Trigger(this, new PropertyChangedEventArgs("HasUpdates"));
                        this.ev.Trigger(this, new PropertyChangedEventArgs("DivergesFromDefaults"));
                        return;
                    }
                }
            }

            /// <summary>
            /// Default for the irregular-actuals flag; a change notifies itself and
            /// DivergesFromDefaults only.
            /// </summary>
            public bool DefaultTreatIrregularActualsAsProgress
            {
                get
                {
                    if (this.init < 1) { FailInit(); }
                    return this.defaultTreatIrregularActualsAsProgress;
                }
                set
                {
                    if (this.init < 1) { FailInit(); }
                    if (this.defaultTreatIrregularActualsAsProgress != value)
                    {
                        this.defaultTreatIrregularActualsAsProgress = value;
                        this.ev.Trigger(this, new PropertyChangedEventArgs("DefaultTreatIrregularActualsAsProgress"));
                        this.ev.Trigger(this, new PropertyChangedEventArgs("DivergesFromDefaults"));
                        return;
                    }
                }
            }

            /// <summary>
            /// Current synthetic-actuals flag, with the same notification set as
            /// TreatIrregularActualsAsProgress.
            /// </summary>
            public bool UseSyntheticActuals
            {
                get
                {
                    if (this.init < 1) { FailInit(); }
                    return this.useSyntheticActuals;
                }
                set
                {
                    if (this.init < 1) { FailInit(); }
                    if (this.useSyntheticActuals != value)
                    {
                        this.useSyntheticActuals = value;
                        this.ev.Trigger(this, new PropertyChangedEventArgs("UseSyntheticActuals"));
                        this.ev.Trigger(this, new PropertyChangedEventArgs("HasUpdates"));
                        this.ev.Trigger(this, new PropertyChangedEventArgs("DivergesFromDefaults"));
                        return;
                    }
                }
            }

            /// <summary>
            /// Default synthetic-actuals flag, notifying itself and DivergesFromDefaults on change.
            /// </summary>
            public bool DefaultUseSyntheticActuals
            {
                get
                {
                    if (this.init < 1) { FailInit(); }
                    return this.defaultUseSyntheticActuals;
                }
                set
                {
                    if (this.init < 1) { FailInit(); }
                    if (this.defaultUseSyntheticActuals != value)
                    {
                        this.defaultUseSyntheticActuals = value;
                        this.ev.Trigger(this, new PropertyChangedEventArgs("DefaultUseSyntheticActuals"));
                        this.ev.Trigger(this, new PropertyChangedEventArgs("DivergesFromDefaults"));
                        return;
                    }
                }
            }

            /// <summary>
            /// Explicit INotifyPropertyChanged event. Both accessors check init first, so
            /// subscribing or unsubscribing before initialization reaches FailInit; handlers are
            /// stored on the FSharp.Core event published by ev.
            /// </summary>
            event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
            {
                add
                {
                    if (this.init < 1) { FailInit(); }
                    ((IDelegateEvent<PropertyChangedEventHandler>)this.ev.Publish).AddHandler(value);
                }
                remove
                {
                    if (this.init < 1) { FailInit(); }
                    ((IDelegateEvent<PropertyChangedEventHandler>)this.ev.Publish).RemoveHandler(value);
                }
            }
        }

        /// <summary>
        /// Immutable snapshot of a dataset's simulation options together with the view model that
        /// edits them. Equality and hashing cover all eight fields, including settingsVM and the
        /// NaN-aware near-critical hours, through the helper methods in Annotations.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class SimulationSettings : IEquatable<SimulationSettings>, IStructuralEquatable
        {
            /// <summary>
            /// Backing fields are written only by the constructor and exposed through read-only
            /// properties, so a changed setting needs a new record.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Drarotro.Scheduling.Engine.BackwardPassTarget _target;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Da.Shared.ElementHandle _targetHandle;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool _isEditingNearCritical;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal double _nearCriticalMaxHours;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Simulation.ActivityProgressMode _activityProgressMode;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool _treatIrregularActualsAsProgress;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool _createSyntheticActuals;
            /// <summary>
            /// Reference to the editing view model; record equality reaches into it, so two
            /// settings with identical values but different view models can compare unequal.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SimulationSettingsVM _settingsVM;
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public Drarotro.Scheduling.Engine.BackwardPassTarget target
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._target;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public Da.Shared.ElementHandle targetHandle
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._targetHandle;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public bool isEditingNearCritical
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._isEditingNearCritical;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public double nearCriticalMaxHours
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._nearCriticalMaxHours;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public Simulation.ActivityProgressMode activityProgressMode
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._activityProgressMode;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public bool treatIrregularActualsAsProgress
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._treatIrregularActualsAsProgress;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public bool createSyntheticActuals
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._createSyntheticActuals;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public SimulationSettingsVM settingsVM
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._settingsVM;
                }
            }

            /// <summary>
            /// Stores the eight values as given, without checks. DynamicDependency keeps this
            /// type's fields and properties from being removed by trimming, which the
            /// reflection-based %+A printing in ToString reads.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SimulationSettings))]
            public SimulationSettings(Drarotro.Scheduling.Engine.BackwardPassTarget target, Da.Shared.ElementHandle targetHandle, bool isEditingNearCritical, double nearCriticalMaxHours, Simulation.ActivityProgressMode activityProgressMode, bool treatIrregularActualsAsProgress, bool createSyntheticActuals, SimulationSettingsVM settingsVM)
            {
                this._target = target;
                this._targetHandle = targetHandle;
                this._isEditingNearCritical = isEditingNearCritical;
                this._nearCriticalMaxHours = nearCriticalMaxHours;
                this._activityProgressMode = activityProgressMode;
                this._treatIrregularActualsAsProgress = treatIrregularActualsAsProgress;
                this._createSyntheticActuals = createSyntheticActuals;
                this._settingsVM = settingsVM;
            }

            /// <summary>
            /// Renders the record with FSharp.Core's %+A structured formatting, which walks the
            /// fields by reflection, nested view model included.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SimulationSettings, string>>(new PrintfFormat<FSharpFunc<SimulationSettings, string>, Unit, string, string, SimulationSettings>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Comparer-aware hash; the null test on this returns 0, and otherwise the work is
            /// deferred to hashSimulationSettings.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }

                return Annotations.hashSimulationSettings(comp, this, null);
            }

            /// <summary>
            /// The default hash routes through FSharp.Core's GenericEqualityComparer so it agrees
            /// with the comparer-aware form.
            /// </summary>
            public override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Two nulls are equal and a single null is unequal; otherwise the comparison is
            /// delegated along with comp.
            /// </summary>
            public bool Equals(SimulationSettings obj, IEqualityComparer comp)
            {
                if (this == null && obj == null)
                {
                    return true;
                }

                if (this == null)
                {
                    return false;
                }

                if (obj == null)
                {
                    return false;
                }

                return Annotations.equalsSimulationSettingsWithComparer(this, obj, comp, null);
            }

            /// <summary>
            /// Any object that is not a SimulationSettings, null included, compares unequal.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                var maybeObj = obj as SimulationSettings;
                if (maybeObj != null)
                {
                    return this.Equals(maybeObj, comp);
                }

                return false;
            }

            /// <summary>
            /// Parameterless path: the same null rules, then the helper that uses ER equality for
            /// settingsVM.
            /// </summary>
            public bool Equals(SimulationSettings obj)
            {
                if (this == null && obj == null)
                {
                    return true;
                }

                if (this == null)
                {
                    return false;
                }

                if (obj == null)
                {
                    return false;
                }

                return Annotations.equalsSimulationSettings(this, obj, null);
            }

            /// <summary>
            /// Object override: arguments that are not SimulationSettings give false, matching the
            /// IStructuralEquatable form.
            /// </summary>
            public override bool Equals(object obj)
            {
                var maybeObj = obj as SimulationSettings;
                if (maybeObj != null)
                {
                    return this.Equals(maybeObj);
                }

                return false;
            }
        }

        /// <summary>
        /// Everything the viewer keeps for one loaded dataset: identity, simulation settings,
        /// schedule data, and the timeline, report, network, Gantt and find states, with the Gantt
        /// state type chosen by the caller. The class overrides neither Equals nor GetHashCode, so
        /// two models are equal only when they are the same instance, in line with its
        /// ReferenceEquality attribute. It answers vertex hover queries for the network view.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        [ReferenceEquality]
        public sealed class DatasetModel<TGanttViewState> : IVertexHoverDataLookup
        {
            /// <summary>
            /// Fields set once by the constructor; changing any part of the dataset state means
            /// building a new DatasetModel with the other fields carried over.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Guid _id;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _name;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SimulationSettings _simulationSettings;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal UnifiedSchedule<ProcessedCalendar> _unifiedSchedule;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal PartitionedDataset _partitioned;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TimelineState _timelineState;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ScheduleInputsOutputsCache _scheduleCache;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ReportData _reportView;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal NetworkViewState _networkView;
            /// <summary>
            /// Gantt view state of the caller-chosen type; DatasetModel places no constraint on
            /// TGanttViewState.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TGanttViewState _ganttView;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ScheduleElementViews _scheduleElementViews;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ActivityFindState _activityFind;
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public Guid id
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._id;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string name
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._name;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public SimulationSettings simulationSettings
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._simulationSettings;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public UnifiedSchedule<ProcessedCalendar> unifiedSchedule
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._unifiedSchedule;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public PartitionedDataset partitioned
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._partitioned;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public TimelineState timelineState
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._timelineState;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public ScheduleInputsOutputsCache scheduleCache
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._scheduleCache;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public ReportData reportView
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._reportView;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 8)]
            public NetworkViewState networkView
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._networkView;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 9)]
            public TGanttViewState ganttView
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._ganttView;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 10)]
            public ScheduleElementViews scheduleElementViews
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._scheduleElementViews;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 11)]
            public ActivityFindState activityFind
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._activityFind;
                }
            }

            /// <summary>
            /// Takes the twelve parts in field-index order 0 to 11 and stores them unchanged.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DatasetModel<>))]
            public DatasetModel(Guid id, string name, SimulationSettings simulationSettings, UnifiedSchedule<ProcessedCalendar> unifiedSchedule, PartitionedDataset partitioned, TimelineState timelineState, ScheduleInputsOutputsCache scheduleCache, ReportData reportView, NetworkViewState networkView, TGanttViewState ganttView, ScheduleElementViews scheduleElementViews, ActivityFindState activityFind)
            {
                this._id = id;
                this._name = name;
                this._simulationSettings = simulationSettings;
                this._unifiedSchedule = unifiedSchedule;
                this._partitioned = partitioned;
                this._timelineState = timelineState;
                this._scheduleCache = scheduleCache;
                this._reportView = reportView;
                this._networkView = networkView;
                this._ganttView = ganttView;
                this._scheduleElementViews = scheduleElementViews;
                this._activityFind = activityFind;
            }

            /// <summary>
            /// Structured %+A printing of the whole model, nested schedule and view state included,
            /// so the text grows with the dataset.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DatasetModel<TGanttViewState>, string>>(new PrintfFormat<FSharpFunc<DatasetModel<TGanttViewState>, string>, Unit, string, string, DatasetModel<TGanttViewState>>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Hover lookup: passes this model and the vertex id to VertexHoverData.forNode and
            /// returns its result, so each query reads the model as it stands at call time.
            /// </summary>
            Da.Shared.VertexHoverData IVertexHoverDataLookup.Query(int vertexId)
            {
                return Annotations.VertexHoverData.forNode<TGanttViewState>(this, vertexId);
            }
        }

        /// <summary>
        /// Searchable list of global activity views presented as a single section. Element 0 of
        /// views is a special first row: GetActivityElementHandle maps a missing id to element 0
        /// and activity id n to element n + 1. lookupById is a separate array indexed by id whose
        /// last slot serves the no-id case. Query reuses one result list and one section object, so
        /// each call overwrites what the previous call returned.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.ObjectType)]
        public class GlobalActivityViews : ISearchableListSource
        {
            /// <summary>
            /// Rows of the single list section, with row 0 reserved for the entry reached by a
            /// missing id.
            /// </summary>
            internal GlobalActivityView[] views;
            /// <summary>
            /// Section list handed out as ISearchableListSource.Sections.
            /// </summary>
            internal IReadOnlyList<IListSection> sourceSections;
            /// <summary>
            /// Indices of the rows matching the latest query; cleared and refilled by every Query
            /// call, in ascending order.
            /// </summary>
            internal List<int> visibleElementIdxs;
            /// <summary>
            /// The one visible-section object returned by Query; its phantom flag is rewritten on
            /// each call.
            /// </summary>
            internal QueryListVisibleSection listVisibleSection;
            /// <summary>
            /// Views indexed by activity id, with the final slot used when no id is given.
            /// </summary>
            internal GlobalActivityView[] lookupById;
            /// <summary>
            /// Resolves a list handle to its view. Only section 0 exists, so any other section
            /// index, a negative element index or one past the end throws ArgumentException: with
            /// five views, element 4 is the last valid one and element 5 throws.
            /// </summary>
            public GlobalActivityView GetActivityView(ElementHandle handle)
            {
                if (handle.sectionIdx != 0 || handle.elementIdx < 0 || handle.elementIdx >= this.views.Length)
                {
                    throw new ArgumentException("out of range", "handle");
                }

                return this.views[handle.elementIdx];
            }

            /// <summary>
            /// Looks up a view by activity id. ValueNone (Tag 0) selects the last slot of
            /// lookupById and a present id indexes directly, so with eleven slots ValueNone reads
            /// slot 10 and id 3 reads slot 3. An id outside the array raises
            /// IndexOutOfRangeException from the access.
            /// </summary>
            public GlobalActivityView GetActivityView(FSharpValueOption<int> id)
            {
                int i;
                if (id.Tag == 0)
                {
                    i = this.lookupById.Length - 1;
                }
                else
                {
                    i = id.Item;
                }

                return this.lookupById[i];
            }

            /// <summary>
            /// Reverse of the row layout: ValueNone maps to row 0 and id n to row n + 1, so id 7
            /// gives handle (0, 8). The addition is unchecked, so int.MaxValue would wrap to a
            /// negative row.
            /// </summary>
            public ElementHandle GetActivityElementHandle(FSharpValueOption<int> id)
            {
                if (id.Tag == 0)
                {
                    return new ElementHandle(0, 0);
                }

                int activityId = id.Item;
                return new ElementHandle(0, activityId + 1);
            }

            /// <summary>
            /// Exposes the stored section list as is; Query results are indices into its elements.
            /// </summary>
            IReadOnlyList<IListSection> ISearchableListSource.Sections
            {
                get
                {
                    return this.sourceSections;
                }
            }

            /// <summary>
            /// Filters rows by case-insensitive ordinal substring match on code or name. Row 0 is
            /// always part of the result and is flagged phantom only when it does not match; later
            /// rows appear only when they match. An empty search text matches every row, since
            /// every string contains the empty string.
            /// </summary>
            IReadOnlyList<IListVisibleSection> ISearchableListSource.Query(string searchText)
            {
                var sw = Stopwatch.StartNew();
                // The list is reused between calls, so it is emptied first; otherwise rows from
                // the previous query would stay visible.
                this.visibleElementIdxs.Clear();
                var view = this.views[0];

                bool flag;
                // Row 0 is phantom only when neither code nor name contains the text: with code
                // A1, name Pump and search xyz the flag is true, while with search pu the name
                // matches and the flag is false.
                if (!view.code.Contains(searchText, StringComparison.OrdinalIgnoreCase))
                {
                    flag = !view.name.Contains(searchText, StringComparison.OrdinalIgnoreCase);
                }
                else
                {
                    flag = false;
                }

                var isPhantomCreateNewActName = flag;
                // Row 0 is appended before the scan whatever the text, so it always leads the
                // visible list.
                this.visibleElementIdxs.Add(0);
                // Scanning from 1 upward appends matches in ascending index order, keeping the
                // list sorted.
                for (int i = 1; i < this.views.Length; i++)
                {
                    var view2 = this.views[i];
                    if (view2.code.Contains(searchText, StringComparison.OrdinalIgnoreCase) || view2.name.Contains(searchText, StringComparison.OrdinalIgnoreCase))
                    {
                        this.visibleElementIdxs.Add(i);
                    }
                }

                sw.Stop();
                // The flag is written into the shared section object, and the returned array wraps
                // that same instance, so a result obtained by an earlier call reflects the new
                // flag too.
                this.listVisibleSection.isFirstElementPhantom = isPhantomCreateNewActName;
                return new IListVisibleSection[]
                {
                    (IListVisibleSection)this.listVisibleSection
                };
            }
        }

        /// <summary>
        /// Legend entry for one year: a start color, a finish color and the year text. Records
        /// order by startColor, then finishColor, then the ordinal year string, and hash the same
        /// three fields in reverse.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class TimeRangeView : IEquatable<TimeRangeView>, IStructuralEquatable, IComparable<TimeRangeView>, IComparable, IStructuralComparable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Color _startColor;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Color _finishColor;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _year;
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public Color startColor
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._startColor;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public Color finishColor
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._finishColor;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string year
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._year;
                }
            }

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimeRangeView))]
            public TimeRangeView(Color startColor, Color finishColor, string year)
            {
                this._startColor = startColor;
                this._finishColor = finishColor;
                this._year = year;
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TimeRangeView, string>>(new PrintfFormat<FSharpFunc<TimeRangeView, string>, Unit, string, string, TimeRangeView>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders by startColor, then finishColor using FSharp.Core's generic comparer, then
            /// the year text by ordinal comparison. A null argument sorts before any instance, so a
            /// non-null record compared with null returns 1.
            /// </summary>
            public int CompareTo(TimeRangeView obj)
            {
                if (this == null)
                {
                    if (obj == null)
                    {
                        return 0;
                    }

                    return -1;
                }

                if (obj == null)
                {
                    return 1;
                }

                // The generic comparer is fetched here because this overload receives no comparer
                // from its caller.
                var comp = LanguagePrimitives.GenericComparer;
                int c = this._startColor.CompareTo(obj._startColor, comp);
                if (c != 0)
                {
                    return c;
                }

                c = this._finishColor.CompareTo(obj._finishColor, comp);
                if (c != 0)
                {
                    return c;
                }

                // Ordinal comparison of the year strings, character code by character code: with
                // equal colors, "10" against "9" is negative because '1' precedes '9', and a null
                // year sorts before any non-null one.
                return string.CompareOrdinal(this._year, obj._year);
            }

            /// <summary>
            /// The non-generic form casts the argument; a value of another type throws
            /// InvalidCastException, and null is treated as a null TimeRangeView.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((TimeRangeView)obj);
            }

            /// <summary>
            /// Structural form: the same order as CompareTo(TimeRangeView), but the colors are
            /// compared with the supplied comparer.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                var other = (TimeRangeView)obj;
                if (this == null)
                {
                    if (other == null)
                    {
                        return 0;
                    }

                    return -1;
                }

                if (other == null)
                {
                    return 1;
                }

                int c = this._startColor.CompareTo(other._startColor, comp);
                if (c != 0)
                {
                    return c;
                }

                c = this._finishColor.CompareTo(other._finishColor, comp);
                if (c != 0)
                {
                    return c;
                }

                return string.CompareOrdinal(this._year, other._year);
            }

            /// <summary>
            /// Hashes year, then finishColor, then startColor. A null year contributes 0 and a
            /// non-null one its string hash, which agrees with the string.Equals used by Equals.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }

                int h = 0;
                object year = this._year;
                int i;
                if (year == null)
                {
                    i = 0;
                }
                else
                {
                    i = ((string)year).GetHashCode();
                }

                h = -1640531527 + (i + ((h << 6) + (h >> 2)));
                Color color = this._finishColor;
                h = -1640531527 + (color.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                color = this._startColor;
                h = -1640531527 + (color.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                return h;
            }

            public override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Comparer-aware equality: colors through comp, year through string.Equals; two nulls
            /// are equal and one null is not.
            /// </summary>
            public bool Equals(TimeRangeView obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (!this._startColor.Equals(obj._startColor, comp))
                        {
                            return false;
                        }

                        if (!this._finishColor.Equals(obj._finishColor, comp))
                        {
                            return false;
                        }

                        // string.Equals(string, string) is ordinal and treats two null years as
                        // equal.
                        return string.Equals(this._year, obj._year);
                    }

                    return false;
                }

                if (obj == null)
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Pairs this with obj cast by as; when obj is not a TimeRangeView the second item is
            /// null, the is test fails and the result is false.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                var tupledArg = new Tuple<TimeRangeView, TimeRangeView>(this, obj as TimeRangeView);
                if (tupledArg != null && tupledArg.Item1 is TimeRangeView && tupledArg.Item2 is TimeRangeView)
                {
                    return tupledArg.Item1.Equals(tupledArg.Item2, comp);
                }

                return false;
            }

            /// <summary>
            /// The same checks using the colors' parameterless Equals.
            /// </summary>
            public bool Equals(TimeRangeView obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (!this._startColor.Equals(obj._startColor))
                        {
                            return false;
                        }

                        if (!this._finishColor.Equals(obj._finishColor))
                        {
                            return false;
                        }

                        return string.Equals(this._year, obj._year);
                    }

                    return false;
                }

                if (obj == null)
                {
                    return true;
                }

                return false;
            }

            public override bool Equals(object obj)
            {
                var maybeObj = obj as TimeRangeView;
                if (maybeObj != null)
                {
                    return this.Equals(maybeObj);
                }

                return false;
            }
        }

        /// <summary>
        /// Maps a date to a per-month color and label for time-based coloring. The month index
        /// counts months from January of startYear: index = 12 * (year - startYear) + month - 1.
        /// Dates outside the prepared range fall back to gray and to a month-and-year label
        /// formatted from the date.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.ObjectType)]
        public class TimeColorer
        {
            /// <summary>
            /// First year covered; month index 0 is its January.
            /// </summary>
            internal int startYear;
            /// <summary>
            /// Colors by month index. Its length also bounds the label lookup in GetLabel, so
            /// monthLabels must be at least as long.
            /// </summary>
            internal Color[] monthColors;
            /// <summary>
            /// Labels by month index, read only when the index passes the monthColors bounds check.
            /// </summary>
            internal string[] monthLabels;
            /// <summary>
            /// Per-year legend entries exposed through YearViews.
            /// </summary>
            internal TimeRangeView[] yearViews;
            /// <summary>
            /// Color for the month containing dt, or gray for months outside the prepared range.
            /// </summary>
            public Color GetColor(DateTime dt)
            {
                // Example: a date in March of the year after startYear gives 12 * 1 + 3 - 1 = 14;
                // any date before startYear gives a negative index and so falls back.
                int mi = (12 * (dt.Year - this.startYear)) + dt.Month - 1;
                if (mi < 0 || mi >= this.monthColors.Length)
                {
                    return Helpers.Colors.gray;
                }

                return this.monthColors[mi];
            }

            /// <summary>
            /// Uses the same index as GetColor; inside the range the prepared label is returned.
            /// </summary>
            public string GetLabel(DateTime dt)
            {
                int mi = (12 * (dt.Year - this.startYear)) + dt.Month - 1;
                if (mi < 0 || mi >= this.monthColors.Length)
                {
                    // Fallback label formatted from the date itself with the MMMM yyyy pattern,
                    // which uses the current culture's month names.
                    return dt.ToString("MMMM yyyy");
                }

                return this.monthLabels[mi];
            }

            public TimeRangeView[] YearViews
            {
                get
                {
                    return this.yearViews;
                }
            }
        }

        /// <summary>
        /// Annotation display state: whether annotations show, which annotation set, its pages, the
        /// selected page and a dictionary caching the selected page per timeline node. Equality
        /// compares the pages array element by element through FSharp.Core generic equality, but
        /// Dictionary has no structural equality, so the cache field matches only when both states
        /// hold the same dictionary instance.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class AnnotationState : IEquatable<AnnotationState>, IStructuralEquatable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool _show;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Guid _setId;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal AnnotationPage[] _pages;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _selectedPageIdx;
            /// <summary>
            /// Cache from timeline node to page index, held by reference, so records built with the
            /// same dictionary share its entries.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Dictionary<int, int> _cachedSelectedPageByTimelineNode;
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public bool show
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._show;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public Guid setId
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._setId;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public AnnotationPage[] pages
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._pages;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public int selectedPageIdx
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._selectedPageIdx;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public Dictionary<int, int> cachedSelectedPageByTimelineNode
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._cachedSelectedPageByTimelineNode;
                }
            }

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnnotationState))]
            public AnnotationState(bool show, Guid setId, AnnotationPage[] pages, int selectedPageIdx, Dictionary<int, int> cachedSelectedPageByTimelineNode)
            {
                this._show = show;
                this._setId = setId;
                this._pages = pages;
                this._selectedPageIdx = selectedPageIdx;
                this._cachedSelectedPageByTimelineNode = cachedSelectedPageByTimelineNode;
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AnnotationState, string>>(new PrintfFormat<FSharpFunc<AnnotationState, string>, Unit, string, string, AnnotationState>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Hashes the cache, selected index, pages, set id and show flag in that order, the
            /// reverse of the fields; the selected index is added as its raw int value.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }

                int h = 0;
                h = -1640531527 + (GenericHashWithComparerIntrinsic<Dictionary<int, int>>(comp, this._cachedSelectedPageByTimelineNode) + ((h << 6) + (h >> 2)));
                h = -1640531527 + (this._selectedPageIdx + ((h << 6) + (h >> 2)));
                h = -1640531527 + (GenericHashWithComparerIntrinsic<AnnotationPage[]>(comp, this._pages) + ((h << 6) + (h >> 2)));
                h = -1640531527 + (GenericHashWithComparerIntrinsic<Guid>(comp, this._setId) + ((h << 6) + (h >> 2)));
                h = -1640531527 + ((this._show ? 1 : 0) + ((h << 6) + (h >> 2)));
                return h;
            }

            public override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Comparer-aware equality in field order, stopping at the first mismatch: show, set
            /// id, pages, selected index, then the cache.
            /// </summary>
            public bool Equals(AnnotationState obj, IEqualityComparer comp)
            {
                if (this == null)
                {
                    if (obj == null)
                    {
                        return true;
                    }

                    return false;
                }

                if (obj == null)
                {
                    return false;
                }

                if (this._show != obj._show)
                {
                    return false;
                }

                if (!GenericEqualityWithComparerIntrinsic<Guid>(comp, this._setId, obj._setId))
                {
                    return false;
                }

                // Pages are compared element by element through FSharp.Core generic equality, so
                // pages with equal contents match even when held in different arrays.
                if (!GenericEqualityWithComparerIntrinsic<AnnotationPage[]>(comp, this._pages, obj._pages))
                {
                    return false;
                }

                if (this._selectedPageIdx != obj._selectedPageIdx)
                {
                    return false;
                }

                // The cache dictionary matches only as the same instance, since Dictionary does
                // not override Equals.
                return GenericEqualityWithComparerIntrinsic<Dictionary<int, int>>(comp, this._cachedSelectedPageByTimelineNode, obj._cachedSelectedPageByTimelineNode);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                var maybeObj = obj as AnnotationState;
                if (maybeObj != null)
                {
                    return this.Equals(maybeObj, comp);
                }

                return false;
            }

            /// <summary>
            /// ER-mode version of the same checks.
            /// </summary>
            public bool Equals(AnnotationState obj)
            {
                if (this == null)
                {
                    if (obj == null)
                    {
                        return true;
                    }

                    return false;
                }

                if (obj == null)
                {
                    return false;
                }

                if (this._show != obj._show)
                {
                    return false;
                }

                if (!GenericEqualityERIntrinsic<Guid>(this._setId, obj._setId))
                {
                    return false;
                }

                if (!GenericEqualityERIntrinsic<AnnotationPage[]>(this._pages, obj._pages))
                {
                    return false;
                }

                if (this._selectedPageIdx != obj._selectedPageIdx)
                {
                    return false;
                }

                return GenericEqualityERIntrinsic<Dictionary<int, int>>(this._cachedSelectedPageByTimelineNode, obj._cachedSelectedPageByTimelineNode);
            }

            public override bool Equals(object obj)
            {
                var maybeObj = obj as AnnotationState;
                if (maybeObj != null)
                {
                    return this.Equals(maybeObj);
                }

                return false;
            }
        }

        /// <summary>
        /// Network view settings and caches: legend pane state, colors and labels modes, annotation
        /// state, render inputs, and two string caches keyed by int tuples. colorsMode decides
        /// which color and labels activityViewModel puts on each activity. The two caches are
        /// Dictionaries, so they take part in equality only by reference.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class NetworkViewState : IEquatable<NetworkViewState>, IStructuralEquatable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool _isLegendPaneExpanded;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ColorsMode _colorsMode;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal LabelsMode _labelsMode;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal AnnotationState _annotations;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal NetworkRenderInputs _renderInputs;
            /// <summary>
            /// String caches keyed by int pairs and int triples, held by reference, so records
            /// built with the same dictionaries share their entries.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Dictionary<ValueTuple<int, int>, string> _chainCodeOnlyLabelCache;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Dictionary<ValueTuple<int, int, int>, string> _chainCodeAndNameLabelCache;
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public bool isLegendPaneExpanded
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._isLegendPaneExpanded;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public ColorsMode colorsMode
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._colorsMode;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public LabelsMode labelsMode
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._labelsMode;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public AnnotationState annotations
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._annotations;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public NetworkRenderInputs renderInputs
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._renderInputs;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public Dictionary<ValueTuple<int, int>, string> chainCodeOnlyLabelCache
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._chainCodeOnlyLabelCache;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public Dictionary<ValueTuple<int, int, int>, string> chainCodeAndNameLabelCache
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._chainCodeAndNameLabelCache;
                }
            }

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NetworkViewState))]
            public NetworkViewState(bool isLegendPaneExpanded, ColorsMode colorsMode, LabelsMode labelsMode, AnnotationState annotations, NetworkRenderInputs renderInputs, Dictionary<ValueTuple<int, int>, string> chainCodeOnlyLabelCache, Dictionary<ValueTuple<int, int, int>, string> chainCodeAndNameLabelCache)
            {
                this._isLegendPaneExpanded = isLegendPaneExpanded;
                this._colorsMode = colorsMode;
                this._labelsMode = labelsMode;
                this._annotations = annotations;
                this._renderInputs = renderInputs;
                this._chainCodeOnlyLabelCache = chainCodeOnlyLabelCache;
                this._chainCodeAndNameLabelCache = chainCodeAndNameLabelCache;
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<NetworkViewState, string>>(new PrintfFormat<FSharpFunc<NetworkViewState, string>, Unit, string, string, NetworkViewState>("%+A")).Invoke(this);
            }

            /// <summary>
            /// The hash folds the seven fields from the three-int cache back to the legend flag;
            /// annotations contribute AnnotationState's own comparer-aware hash.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }

                int h = 0;
                h = -1640531527 + (GenericHashWithComparerIntrinsic<Dictionary<ValueTuple<int, int, int>, string>>(comp, this._chainCodeAndNameLabelCache) + ((h << 6) + (h >> 2)));
                h = -1640531527 + (GenericHashWithComparerIntrinsic<Dictionary<ValueTuple<int, int>, string>>(comp, this._chainCodeOnlyLabelCache) + ((h << 6) + (h >> 2)));
                h = -1640531527 + (GenericHashWithComparerIntrinsic<NetworkRenderInputs>(comp, this._renderInputs) + ((h << 6) + (h >> 2)));
                h = -1640531527 + ((this._annotations).GetHashCode(comp) + ((h << 6) + (h >> 2)));
                h = -1640531527 + ((this._labelsMode).GetHashCode(comp) + ((h << 6) + (h >> 2)));
                h = -1640531527 + ((this._colorsMode).GetHashCode(comp) + ((h << 6) + (h >> 2)));
                h = -1640531527 + ((this._isLegendPaneExpanded ? 1 : 0) + ((h << 6) + (h >> 2)));
                return h;
            }

            public override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Comparer-aware equality in declaration order, stopping at the first mismatch.
            /// </summary>
            public bool Equals(NetworkViewState obj, IEqualityComparer comp)
            {
                if (this == null)
                {
                    if (obj == null)
                    {
                        return true;
                    }

                    return false;
                }

                if (obj == null)
                {
                    return false;
                }

                if (this._isLegendPaneExpanded != obj._isLegendPaneExpanded)
                {
                    return false;
                }

                if (!this._colorsMode.Equals(obj._colorsMode, comp))
                {
                    return false;
                }

                if (!this._labelsMode.Equals(obj._labelsMode, comp))
                {
                    return false;
                }

                // Annotation state is compared with the same comparer through
                // AnnotationState.Equals(AnnotationState, IEqualityComparer).
                if (!this._annotations.Equals(obj._annotations, comp))
                {
                    return false;
                }

                if (!GenericEqualityWithComparerIntrinsic<NetworkRenderInputs>(comp, this._renderInputs, obj._renderInputs))
                {
                    return false;
                }

                if (!GenericEqualityWithComparerIntrinsic<Dictionary<ValueTuple<int, int>, string>>(comp, this._chainCodeOnlyLabelCache, obj._chainCodeOnlyLabelCache))
                {
                    return false;
                }

                return GenericEqualityWithComparerIntrinsic<Dictionary<ValueTuple<int, int, int>, string>>(comp, this._chainCodeAndNameLabelCache, obj._chainCodeAndNameLabelCache);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                var maybeObj = obj as NetworkViewState;
                if (maybeObj != null)
                {
                    return this.Equals(maybeObj, comp);
                }

                return false;
            }

            /// <summary>
            /// Parameterless form; annotations use AnnotationState.Equals(AnnotationState), the ER
            /// path.
            /// </summary>
            public bool Equals(NetworkViewState obj)
            {
                if (this == null)
                {
                    if (obj == null)
                    {
                        return true;
                    }

                    return false;
                }

                if (obj == null)
                {
                    return false;
                }

                if (this._isLegendPaneExpanded != obj._isLegendPaneExpanded)
                {
                    return false;
                }

                if (!this._colorsMode.Equals(obj._colorsMode))
                {
                    return false;
                }

                if (!this._labelsMode.Equals(obj._labelsMode))
                {
                    return false;
                }

                if (!this._annotations.Equals(obj._annotations))
                {
                    return false;
                }

                if (!GenericEqualityERIntrinsic<NetworkRenderInputs>(this._renderInputs, obj._renderInputs))
                {
                    return false;
                }

                if (!GenericEqualityERIntrinsic<Dictionary<ValueTuple<int, int>, string>>(this._chainCodeOnlyLabelCache, obj._chainCodeOnlyLabelCache))
                {
                    return false;
                }

                return GenericEqualityERIntrinsic<Dictionary<ValueTuple<int, int, int>, string>>(this._chainCodeAndNameLabelCache, obj._chainCodeAndNameLabelCache);
            }

            public override bool Equals(object obj)
            {
                var maybeObj = obj as NetworkViewState;
                if (maybeObj != null)
                {
                    return this.Equals(maybeObj);
                }

                return false;
            }
        }

        /// <summary>
        /// Detail panel content for a selected timeline node: title fragments, node type,
        /// description, line items, callout geometry and a PushPullSummary. getLineItemActivityId
        /// in TimelineNodeDetailsModule reads lineItems to map a list row back to an activity id.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class TimelineNodeDetails : IEquatable<TimelineNodeDetails>, IStructuralEquatable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TextFragment[] _title;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TimelineNodeType _nodeType;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ITimelineEventDescription _description;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ITimelineEventLineItems _lineItems;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal GeometryCalloutData _geometryCalloutData;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal PushPullSummary _summary;
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public TextFragment[] title
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._title;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public TimelineNodeType nodeType
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._nodeType;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public ITimelineEventDescription description
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._description;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public ITimelineEventLineItems lineItems
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._lineItems;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public GeometryCalloutData geometryCalloutData
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._geometryCalloutData;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public PushPullSummary summary
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._summary;
                }
            }

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineNodeDetails))]
            public TimelineNodeDetails(TextFragment[] title, TimelineNodeType nodeType, ITimelineEventDescription description, ITimelineEventLineItems lineItems, GeometryCalloutData geometryCalloutData, PushPullSummary summary)
            {
                this._title = title;
                this._nodeType = nodeType;
                this._description = description;
                this._lineItems = lineItems;
                this._geometryCalloutData = geometryCalloutData;
                this._summary = summary;
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TimelineNodeDetails, string>>(new PrintfFormat<FSharpFunc<TimelineNodeDetails, string>, Unit, string, string, TimelineNodeDetails>("%+A")).Invoke(this);
            }

            /// <summary>
            /// The hash folds summary, callout data, line items, description, node type and title,
            /// the reverse of field order; the two interface-typed fields hash through generic
            /// hashing of whatever object they hold.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }

                int h = 0;
                PushPullSummary summary = this._summary;
                h = -1640531527 + ((summary).GetHashCode(comp) + ((h << 6) + (h >> 2)));
                h = -1640531527 + ((this._geometryCalloutData).GetHashCode(comp) + ((h << 6) + (h >> 2)));
                h = -1640531527 + (GenericHashWithComparerIntrinsic<ITimelineEventLineItems>(comp, this._lineItems) + ((h << 6) + (h >> 2)));
                h = -1640531527 + (GenericHashWithComparerIntrinsic<ITimelineEventDescription>(comp, this._description) + ((h << 6) + (h >> 2)));
                h = -1640531527 + (this._nodeType.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                h = -1640531527 + (GenericHashWithComparerIntrinsic<TextFragment[]>(comp, this._title) + ((h << 6) + (h >> 2)));
                return h;
            }

            public override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Comparer-aware equality, checked title first and summary last; the title array is
            /// compared element by element.
            /// </summary>
            public bool Equals(TimelineNodeDetails obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (!GenericEqualityWithComparerIntrinsic<TextFragment[]>(comp, this._title, obj._title))
                        {
                            return false;
                        }

                        if (this._nodeType != obj._nodeType)
                        {
                            return false;
                        }

                        if (!GenericEqualityWithComparerIntrinsic<ITimelineEventDescription>(comp, this._description, obj._description))
                        {
                            return false;
                        }

                        if (!GenericEqualityWithComparerIntrinsic<ITimelineEventLineItems>(comp, this._lineItems, obj._lineItems))
                        {
                            return false;
                        }

                        if (!this._geometryCalloutData.Equals(obj._geometryCalloutData, comp))
                        {
                            return false;
                        }

                        PushPullSummary summary = this._summary;
                        PushPullSummary otherSummary = obj._summary;
                        return summary.Equals(otherSummary, comp);
                    }

                    return false;
                }

                if (obj == null)
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Object form: an argument that is not a TimelineNodeDetails becomes null through as,
            /// and the result is false.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                var tupledArg = new Tuple<TimelineNodeDetails, TimelineNodeDetails>(this, obj as TimelineNodeDetails);
                if (tupledArg != null && tupledArg.Item1 is TimelineNodeDetails && tupledArg.Item2 is TimelineNodeDetails)
                {
                    return tupledArg.Item1.Equals(tupledArg.Item2, comp);
                }

                return false;
            }

            public bool Equals(TimelineNodeDetails obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (!GenericEqualityERIntrinsic<TextFragment[]>(this._title, obj._title))
                        {
                            return false;
                        }

                        if (this._nodeType != obj._nodeType)
                        {
                            return false;
                        }

                        if (!GenericEqualityERIntrinsic<ITimelineEventDescription>(this._description, obj._description))
                        {
                            return false;
                        }

                        if (!GenericEqualityERIntrinsic<ITimelineEventLineItems>(this._lineItems, obj._lineItems))
                        {
                            return false;
                        }

                        if (!this._geometryCalloutData.Equals(obj._geometryCalloutData))
                        {
                            return false;
                        }

                        PushPullSummary summary = this._summary;
                        return summary.Equals(obj._summary);
                    }

                    return false;
                }

                if (obj == null)
                {
                    return true;
                }

                return false;
            }

            public override bool Equals(object obj)
            {
                var maybeObj = obj as TimelineNodeDetails;
                if (maybeObj != null)
                {
                    return this.Equals(maybeObj);
                }

                return false;
            }
        }

        /// <summary>
        /// Legend row pairing a constraint label with its color. Instances order by ordinal label,
        /// then by color, and hash color then label, with a null label hashing as 0.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class ActivityConstraintView : IEquatable<ActivityConstraintView>, IStructuralEquatable, IComparable<ActivityConstraintView>, IComparable, IStructuralComparable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _actConstraint;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Color _color;
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string actConstraint
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._actConstraint;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public Color color
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._color;
                }
            }

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ActivityConstraintView))]
            public ActivityConstraintView(string actConstraint, Color color)
            {
                this._actConstraint = actConstraint;
                this._color = color;
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ActivityConstraintView, string>>(new PrintfFormat<FSharpFunc<ActivityConstraintView, string>, Unit, string, string, ActivityConstraintView>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Example: labels "Finish On" and "Start On" differ at the first character, F before
            /// S, so the first sorts first whatever the colors; only equal labels fall through to
            /// the color comparison.
            /// </summary>
            public int CompareTo(ActivityConstraintView obj)
            {
                if (this == null)
                {
                    if (obj == null)
                    {
                        return 0;
                    }

                    return -1;
                }

                if (obj == null)
                {
                    return 1;
                }

                // Labels are compared ordinally, by character code, not by culture rules.
                int c = string.CompareOrdinal(this._actConstraint, obj._actConstraint);
                if (c != 0)
                {
                    return c;
                }

                var comp = LanguagePrimitives.GenericComparer;
                return this._color.CompareTo(obj._color, comp);
            }

            /// <summary>
            /// The non-generic form casts; an argument of a different type throws
            /// InvalidCastException.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((ActivityConstraintView)obj);
            }

            public int CompareTo(object obj, IComparer comp)
            {
                var other = (ActivityConstraintView)obj;
                if (this == null)
                {
                    if (other == null)
                    {
                        return 0;
                    }

                    return -1;
                }

                if (other == null)
                {
                    return 1;
                }

                int c = string.CompareOrdinal(this._actConstraint, other._actConstraint);
                if (c != 0)
                {
                    return c;
                }

                return this._color.CompareTo(other._color, comp);
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }

                int h = 0;
                Color color = this._color;
                h = -1640531527 + ((color).GetHashCode(comp) + ((h << 6) + (h >> 2)));
                // A null label contributes 0, and a non-null one uses string.GetHashCode, which
                // agrees with the string.Equals used in Equals.
                object actConstraint = this._actConstraint;
                int i;
                if (actConstraint == null)
                {
                    i = 0;
                }
                else
                {
                    i = ((string)actConstraint).GetHashCode();
                }

                h = -1640531527 + (i + ((h << 6) + (h >> 2)));
                return h;
            }

            public override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Label first by ordinal string equality, then color under comp.
            /// </summary>
            public bool Equals(ActivityConstraintView obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (!string.Equals(this._actConstraint, obj._actConstraint))
                        {
                            return false;
                        }
                        Color color = this._color;
                        Color otherColor = obj._color;
                        return color.Equals(otherColor, comp);
                    }

                    return false;
                }

                if (obj == null)
                {
                    return true;
                }

                return false;
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                var tupledArg = new Tuple<ActivityConstraintView, ActivityConstraintView>(this, obj as ActivityConstraintView);
                if (tupledArg != null && tupledArg.Item1 is ActivityConstraintView && tupledArg.Item2 is ActivityConstraintView)
                {
                    return tupledArg.Item1.Equals(tupledArg.Item2, comp);
                }

                return false;
            }

            public bool Equals(ActivityConstraintView obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (!string.Equals(this._actConstraint, obj._actConstraint))
                        {
                            return false;
                        }
                        Color color = this._color;
                        return color.Equals(obj._color);
                    }

                    return false;
                }

                if (obj == null)
                {
                    return true;
                }

                return false;
            }

            public override bool Equals(object obj)
            {
                var maybeObj = obj as ActivityConstraintView;
                if (maybeObj != null)
                {
                    return this.Equals(maybeObj);
                }

                return false;
            }
        }

        /// <summary>
        /// Lookup tables for describing schedule elements: global activity views, calendar views by
        /// id and in sorted order, the constraint legend, WBS node views and their root, and the
        /// month time colorer. activityViewModel indexes wbsNodeViews and calendarViews directly
        /// with ids taken from the schedule inputs, so these arrays must cover every id those
        /// inputs use.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class ScheduleElementViews : IEquatable<ScheduleElementViews>, IStructuralEquatable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal GlobalActivityViews _activityViews;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TypedIndexArray<CalendarView> _calendarViews;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ActivityConstraintView[] _constraintViews;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal CalendarView[] _sortedCalendarViews;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TypedIndexArray<WbsTrees.WbsNodeView> _wbsNodeViews;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal WbsNodeView _rootWbsNodeView;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TimeColorer _timeColorer;
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public GlobalActivityViews activityViews
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._activityViews;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public TypedIndexArray<CalendarView> calendarViews
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._calendarViews;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public ActivityConstraintView[] constraintViews
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._constraintViews;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public CalendarView[] sortedCalendarViews
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._sortedCalendarViews;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public TypedIndexArray<WbsTrees.WbsNodeView> wbsNodeViews
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._wbsNodeViews;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public WbsNodeView rootWbsNodeView
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._rootWbsNodeView;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public TimeColorer timeColorer
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._timeColorer;
                }
            }

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ScheduleElementViews))]
            public ScheduleElementViews(GlobalActivityViews activityViews, TypedIndexArray<CalendarView> calendarViews, ActivityConstraintView[] constraintViews, CalendarView[] sortedCalendarViews, TypedIndexArray<WbsTrees.WbsNodeView> wbsNodeViews, WbsNodeView rootWbsNodeView, TimeColorer timeColorer)
            {
                this._activityViews = activityViews;
                this._calendarViews = calendarViews;
                this._constraintViews = constraintViews;
                this._sortedCalendarViews = sortedCalendarViews;
                this._wbsNodeViews = wbsNodeViews;
                this._rootWbsNodeView = rootWbsNodeView;
                this._timeColorer = timeColorer;
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ScheduleElementViews, string>>(new PrintfFormat<FSharpFunc<ScheduleElementViews, string>, Unit, string, string, ScheduleElementViews>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Returns 0 for a null this and otherwise delegates to hashScheduleElementViews.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }

                return Annotations.hashScheduleElementViews(comp, this, null);
            }

            public override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Comparer-aware equality in declaration order, activity views first. Activity views
            /// and the time colorer are classes without their own equality, so they match only as
            /// the same instances.
            /// </summary>
            public bool Equals(ScheduleElementViews obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (!GenericEqualityWithComparerIntrinsic<GlobalActivityViews>(comp, this._activityViews, obj._activityViews))
                        {
                            return false;
                        }

                        if (!GenericEqualityWithComparerIntrinsic<TypedIndexArray<CalendarView>>(comp, this._calendarViews, obj._calendarViews))
                        {
                            return false;
                        }

                        if (!GenericEqualityWithComparerIntrinsic<ActivityConstraintView[]>(comp, this._constraintViews, obj._constraintViews))
                        {
                            return false;
                        }

                        if (!GenericEqualityWithComparerIntrinsic<CalendarView[]>(comp, this._sortedCalendarViews, obj._sortedCalendarViews))
                        {
                            return false;
                        }

                        if (!GenericEqualityWithComparerIntrinsic<TypedIndexArray<WbsTrees.WbsNodeView>>(comp, this._wbsNodeViews, obj._wbsNodeViews))
                        {
                            return false;
                        }

                        if (!GenericEqualityWithComparerIntrinsic<WbsNodeView>(comp, this._rootWbsNodeView, obj._rootWbsNodeView))
                        {
                            return false;
                        }

                        return GenericEqualityWithComparerIntrinsic<TimeColorer>(comp, this._timeColorer, obj._timeColorer);
                    }

                    return false;
                }

                if (obj == null)
                {
                    return true;
                }

                return false;
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                var tupledArg = new Tuple<ScheduleElementViews, ScheduleElementViews>(this, obj as ScheduleElementViews);
                if (tupledArg != null && tupledArg.Item1 is ScheduleElementViews && tupledArg.Item2 is ScheduleElementViews)
                {
                    return tupledArg.Item1.Equals(tupledArg.Item2, comp);
                }

                return false;
            }

            /// <summary>
            /// ER form of the same checks.
            /// </summary>
            public bool Equals(ScheduleElementViews obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (!GenericEqualityERIntrinsic<GlobalActivityViews>(this._activityViews, obj._activityViews))
                        {
                            return false;
                        }

                        if (!GenericEqualityERIntrinsic<TypedIndexArray<CalendarView>>(this._calendarViews, obj._calendarViews))
                        {
                            return false;
                        }

                        if (!GenericEqualityERIntrinsic<ActivityConstraintView[]>(this._constraintViews, obj._constraintViews))
                        {
                            return false;
                        }

                        if (!GenericEqualityERIntrinsic<CalendarView[]>(this._sortedCalendarViews, obj._sortedCalendarViews))
                        {
                            return false;
                        }

                        if (!GenericEqualityERIntrinsic<TypedIndexArray<WbsTrees.WbsNodeView>>(this._wbsNodeViews, obj._wbsNodeViews))
                        {
                            return false;
                        }

                        // The root view uses its own parameterless Equals here, while the
                        // comparer-aware form routes it through generic equality.
                        if (!this._rootWbsNodeView.Equals(obj._rootWbsNodeView))
                        {
                            return false;
                        }

                        return GenericEqualityERIntrinsic<TimeColorer>(this._timeColorer, obj._timeColorer);
                    }

                    return false;
                }

                if (obj == null)
                {
                    return true;
                }

                return false;
            }

            public override bool Equals(object obj)
            {
                var maybeObj = obj as ScheduleElementViews;
                if (maybeObj != null)
                {
                    return this.Equals(maybeObj);
                }

                return false;
            }
        }

        /// <summary>
        /// Timeline view state: optional selected node, selected event pointer, current instant,
        /// target finish, revision sort keys and detail provider. Equality and hash cover all six
        /// fields.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class TimelineState : IEquatable<TimelineState>, IStructuralEquatable
        {
            /// <summary>
            /// ValueNone when no timeline node is selected.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpValueOption<TimelineNodePtr> _selectedNode;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TimelineEventPtr _selectedTimelineEventPtr;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal DateTime _instant;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal DateTime _targetFinish;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal RevisionSortKeys _revisionSortKeys;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ITimelineNodeDetails _nodeDetails;
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public FSharpValueOption<TimelineNodePtr> selectedNode
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._selectedNode;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public TimelineEventPtr selectedTimelineEventPtr
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._selectedTimelineEventPtr;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public DateTime instant
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._instant;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public DateTime targetFinish
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._targetFinish;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public RevisionSortKeys revisionSortKeys
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._revisionSortKeys;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public ITimelineNodeDetails nodeDetails
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._nodeDetails;
                }
            }

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TimelineState))]
            public TimelineState(FSharpValueOption<TimelineNodePtr> selectedNode, TimelineEventPtr selectedTimelineEventPtr, DateTime instant, DateTime targetFinish, RevisionSortKeys revisionSortKeys, ITimelineNodeDetails nodeDetails)
            {
                this._selectedNode = selectedNode;
                this._selectedTimelineEventPtr = selectedTimelineEventPtr;
                this._instant = instant;
                this._targetFinish = targetFinish;
                this._revisionSortKeys = revisionSortKeys;
                this._nodeDetails = nodeDetails;
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TimelineState, string>>(new PrintfFormat<FSharpFunc<TimelineState, string>, Unit, string, string, TimelineState>("%+A")).Invoke(this);
            }

            /// <summary>
            /// The hash folds node details, sort keys, target finish, instant, event pointer and
            /// selected node, the reverse of declaration order.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }

                int h = 0;
                h = -1640531527 + (GenericHashWithComparerIntrinsic<ITimelineNodeDetails>(comp, this._nodeDetails) + ((h << 6) + (h >> 2)));
                h = -1640531527 + ((this._revisionSortKeys).GetHashCode(comp) + ((h << 6) + (h >> 2)));
                h = -1640531527 + (GenericHashWithComparerIntrinsic<DateTime>(comp, this._targetFinish) + ((h << 6) + (h >> 2)));
                h = -1640531527 + (GenericHashWithComparerIntrinsic<DateTime>(comp, this._instant) + ((h << 6) + (h >> 2)));
                TimelineEventPtr eventPtr = this._selectedTimelineEventPtr;
                h = -1640531527 + ((eventPtr).GetHashCode(comp) + ((h << 6) + (h >> 2)));
                FSharpValueOption<TimelineNodePtr> selectedNode = this._selectedNode;
                h = -1640531527 + ((selectedNode).GetHashCode(comp) + ((h << 6) + (h >> 2)));
                return h;
            }

            public override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(TimelineState obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        FSharpValueOption<TimelineNodePtr> selectedNode = this._selectedNode;
                        FSharpValueOption<TimelineNodePtr> otherSelectedNode = obj._selectedNode;
                        if (!selectedNode.Equals(otherSelectedNode, comp))
                        {
                            return false;
                        }
                        TimelineEventPtr eventPtr = this._selectedTimelineEventPtr;
                        TimelineEventPtr otherEventPtr = obj._selectedTimelineEventPtr;
                        if (!eventPtr.Equals(otherEventPtr, comp))
                        {
                            return false;
                        }

                        // DateTime.Equals compares ticks only, so two instants with the same ticks
                        // but a different Kind count as equal here.
                        if (!DateTime.Equals(this._instant, obj._instant))
                        {
                            return false;
                        }

                        if (!DateTime.Equals(this._targetFinish, obj._targetFinish))
                        {
                            return false;
                        }

                        RevisionSortKeys sortKeys = this._revisionSortKeys;
                        RevisionSortKeys otherSortKeys = obj._revisionSortKeys;
                        if (!sortKeys.Equals(otherSortKeys, comp))
                        {
                            return false;
                        }
                        return GenericEqualityWithComparerIntrinsic<ITimelineNodeDetails>(comp, this._nodeDetails, obj._nodeDetails);
                    }

                    return false;
                }

                if (obj == null)
                {
                    return true;
                }

                return false;
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                var tupledArg = new Tuple<TimelineState, TimelineState>(this, obj as TimelineState);
                if (tupledArg != null && tupledArg.Item1 is TimelineState && tupledArg.Item2 is TimelineState)
                {
                    return tupledArg.Item1.Equals(tupledArg.Item2, comp);
                }

                return false;
            }

            public bool Equals(TimelineState obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (!GenericEqualityERIntrinsic<FSharpValueOption<TimelineNodePtr>>(this._selectedNode, obj._selectedNode))
                        {
                            return false;
                        }

                        if (!this._selectedTimelineEventPtr.Equals(obj._selectedTimelineEventPtr))
                        {
                            return false;
                        }

                        if (!DateTime.Equals(this._instant, obj._instant))
                        {
                            return false;
                        }

                        if (!DateTime.Equals(this._targetFinish, obj._targetFinish))
                        {
                            return false;
                        }

                        if (!this._revisionSortKeys.Equals(obj._revisionSortKeys))
                        {
                            return false;
                        }

                        return GenericEqualityERIntrinsic<ITimelineNodeDetails>(this._nodeDetails, obj._nodeDetails);
                    }

                    return false;
                }

                if (obj == null)
                {
                    return true;
                }

                return false;
            }

            public override bool Equals(object obj)
            {
                var maybeObj = obj as TimelineState;
                if (maybeObj != null)
                {
                    return this.Equals(maybeObj);
                }

                return false;
            }
        }

        /// <summary>
        /// Activity targeted by the find feature: its list handle and an optional activity id.
        /// activityViewModel marks an activity found when this id is present and matches. Records
        /// order by handle, then by id.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class ActivityToFind : IEquatable<ActivityToFind>, IStructuralEquatable, IComparable<ActivityToFind>, IComparable, IStructuralComparable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ElementHandle _handle;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpValueOption<int> _activityId;
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public ElementHandle handle
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._handle;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public FSharpValueOption<int> activityId
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._activityId;
                }
            }

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ActivityToFind))]
            public ActivityToFind(ElementHandle handle, FSharpValueOption<int> activityId)
            {
                this._handle = handle;
                this._activityId = activityId;
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ActivityToFind, string>>(new PrintfFormat<FSharpFunc<ActivityToFind, string>, Unit, string, string, ActivityToFind>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Null sorts first; otherwise handles are compared with FSharp.Core's generic
            /// comparer.
            /// </summary>
            public int CompareTo(ActivityToFind obj)
            {
                if (this == null)
                {
                    if (obj == null)
                    {
                        return 0;
                    }

                    return -1;
                }

                if (obj == null)
                {
                    return 1;
                }

                var comp = LanguagePrimitives.GenericComparer;
                int c = this._handle.CompareTo(obj._handle, comp);
                if (c != 0)
                {
                    return c;
                }

                // Ids break ties between equal handles.
                return this._activityId.CompareTo(obj._activityId, comp);
            }

            public int CompareTo(object obj)
            {
                return this.CompareTo((ActivityToFind)obj);
            }

            public int CompareTo(object obj, IComparer comp)
            {
                var other = (ActivityToFind)obj;
                if (this == null)
                {
                    if (other == null)
                    {
                        return 0;
                    }

                    return -1;
                }

                if (other == null)
                {
                    return 1;
                }

                int c = this._handle.CompareTo(other._handle, comp);
                if (c != 0)
                {
                    return c;
                }

                return this._activityId.CompareTo(other._activityId, comp);
            }

            /// <summary>
            /// The hash folds the id, then the handle.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }

                int h = 0;
                FSharpValueOption<int> activityId = this._activityId;
                h = -1640531527 + ((activityId).GetHashCode(comp) + ((h << 6) + (h >> 2)));
                ElementHandle handle = this._handle;
                h = -1640531527 + ((handle).GetHashCode(comp) + ((h << 6) + (h >> 2)));
                return h;
            }

            public override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Handle first, then id, both under comp.
            /// </summary>
            public bool Equals(ActivityToFind obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        ElementHandle handle = this._handle;
                        ElementHandle otherHandle = obj._handle;
                        if (!handle.Equals(otherHandle, comp))
                        {
                            return false;
                        }
                        FSharpValueOption<int> activityId = this._activityId;
                        FSharpValueOption<int> otherActivityId = obj._activityId;
                        return activityId.Equals(otherActivityId, comp);
                    }

                    return false;
                }

                if (obj == null)
                {
                    return true;
                }

                return false;
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                var tupledArg = new Tuple<ActivityToFind, ActivityToFind>(this, obj as ActivityToFind);
                if (tupledArg != null && tupledArg.Item1 is ActivityToFind && tupledArg.Item2 is ActivityToFind)
                {
                    return tupledArg.Item1.Equals(tupledArg.Item2, comp);
                }

                return false;
            }

            public bool Equals(ActivityToFind obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (!this._handle.Equals(obj._handle))
                        {
                            return false;
                        }

                        return GenericEqualityERIntrinsic<FSharpValueOption<int>>(this._activityId, obj._activityId);
                    }

                    return false;
                }

                if (obj == null)
                {
                    return true;
                }

                return false;
            }

            public override bool Equals(object obj)
            {
                var maybeObj = obj as ActivityToFind;
                if (maybeObj != null)
                {
                    return this.Equals(maybeObj);
                }

                return false;
            }
        }

        /// <summary>
        /// State of the activity find feature: whether it is active, whether the search opens
        /// automatically, and the optional target. activityViewModel reports a match only while
        /// isActive is true.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class ActivityFindState : IEquatable<ActivityFindState>, IStructuralEquatable, IComparable<ActivityFindState>, IComparable, IStructuralComparable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool _isActive;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool _openFindSearchAutomatically;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpValueOption<ActivityToFind> _activity;
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public bool isActive
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._isActive;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public bool openFindSearchAutomatically
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._openFindSearchAutomatically;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public FSharpValueOption<ActivityToFind> activity
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._activity;
                }
            }

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ActivityFindState))]
            public ActivityFindState(bool isActive, bool openFindSearchAutomatically, FSharpValueOption<ActivityToFind> activity)
            {
                this._isActive = isActive;
                this._openFindSearchAutomatically = openFindSearchAutomatically;
                this._activity = activity;
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ActivityFindState, string>>(new PrintfFormat<FSharpFunc<ActivityFindState, string>, Unit, string, string, ActivityFindState>("%+A")).Invoke(this);
            }

            public int CompareTo(ActivityFindState obj)
            {
                if (this == null)
                {
                    if (obj == null)
                    {
                        return 0;
                    }

                    return -1;
                }

                if (obj == null)
                {
                    return 1;
                }

                // Booleans compare as 0 or 1, so false sorts before true: an active state against
                // an inactive one gives 1 - 0 = 1.
                int c = (this._isActive ? 1 : 0) - (obj._isActive ? 1 : 0);
                if (c != 0)
                {
                    return c;
                }

                c = (this._openFindSearchAutomatically ? 1 : 0) - (obj._openFindSearchAutomatically ? 1 : 0);
                if (c != 0)
                {
                    return c;
                }

                var comp = LanguagePrimitives.GenericComparer;
                return this._activity.CompareTo(obj._activity, comp);
            }

            public int CompareTo(object obj)
            {
                return this.CompareTo((ActivityFindState)obj);
            }

            public int CompareTo(object obj, IComparer comp)
            {
                var other = (ActivityFindState)obj;
                if (this == null)
                {
                    if (other == null)
                    {
                        return 0;
                    }

                    return -1;
                }

                if (other == null)
                {
                    return 1;
                }

                int c = (this._isActive ? 1 : 0) - (other._isActive ? 1 : 0);
                if (c != 0)
                {
                    return c;
                }

                c = (this._openFindSearchAutomatically ? 1 : 0) - (other._openFindSearchAutomatically ? 1 : 0);
                if (c != 0)
                {
                    return c;
                }

                return this._activity.CompareTo(other._activity, comp);
            }

            /// <summary>
            /// The hash folds the activity, the auto-open flag and the active flag, each flag
            /// adding 1 or 0.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }

                int h = 0;
                FSharpValueOption<ActivityToFind> activity = this._activity;
                h = -1640531527 + ((activity).GetHashCode(comp) + ((h << 6) + (h >> 2)));
                h = -1640531527 + ((this._openFindSearchAutomatically ? 1 : 0) + ((h << 6) + (h >> 2)));
                h = -1640531527 + ((this._isActive ? 1 : 0) + ((h << 6) + (h >> 2)));
                return h;
            }

            public override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Equality checks the two flags, then the optional target under comp.
            /// </summary>
            public bool Equals(ActivityFindState obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (this._isActive != obj._isActive)
                        {
                            return false;
                        }

                        if (this._openFindSearchAutomatically != obj._openFindSearchAutomatically)
                        {
                            return false;
                        }
                        FSharpValueOption<ActivityToFind> activity = this._activity;
                        FSharpValueOption<ActivityToFind> otherActivity = obj._activity;
                        return activity.Equals(otherActivity, comp);
                    }

                    return false;
                }

                if (obj == null)
                {
                    return true;
                }

                return false;
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                var tupledArg = new Tuple<ActivityFindState, ActivityFindState>(this, obj as ActivityFindState);
                if (tupledArg != null && tupledArg.Item1 is ActivityFindState && tupledArg.Item2 is ActivityFindState)
                {
                    return tupledArg.Item1.Equals(tupledArg.Item2, comp);
                }

                return false;
            }

            public bool Equals(ActivityFindState obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (this._isActive != obj._isActive)
                        {
                            return false;
                        }

                        if (this._openFindSearchAutomatically != obj._openFindSearchAutomatically)
                        {
                            return false;
                        }

                        return GenericEqualityERIntrinsic<FSharpValueOption<ActivityToFind>>(this._activity, obj._activity);
                    }

                    return false;
                }

                if (obj == null)
                {
                    return true;
                }

                return false;
            }

            public override bool Equals(object obj)
            {
                var maybeObj = obj as ActivityFindState;
                if (maybeObj != null)
                {
                    return this.Equals(maybeObj);
                }

                return false;
            }
        }

        /// <summary>
        /// Visible-rows result for section 0 of a searchable list. Unlike the other records, the
        /// phantom flag is mutable, so GlobalActivityViews.Query can reuse one instance; hash and
        /// equality read the flag as it is at call time, so the same instance can hash differently
        /// before and after a query.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class QueryListVisibleSection : IEquatable<QueryListVisibleSection>, IStructuralEquatable, IListVisibleSection
        {
            /// <summary>
            /// Public mutable field behind isFirstElementPhantom; writing it directly has the same
            /// effect as the setter.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool _isFirstElementPhantom;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal IReadOnlyList<int> _sortedVisibleElementIdxs;
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public bool isFirstElementPhantom
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._isFirstElementPhantom;
                }
                [DebuggerNonUserCode]
                set
                {
                    this._isFirstElementPhantom = value;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public IReadOnlyList<int> sortedVisibleElementIdxs
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._sortedVisibleElementIdxs;
                }
            }

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(QueryListVisibleSection))]
            public QueryListVisibleSection(bool isFirstElementPhantom, IReadOnlyList<int> sortedVisibleElementIdxs)
            {
                this._isFirstElementPhantom = isFirstElementPhantom;
                this._sortedVisibleElementIdxs = sortedVisibleElementIdxs;
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<QueryListVisibleSection, string>>(new PrintfFormat<FSharpFunc<QueryListVisibleSection, string>, Unit, string, string, QueryListVisibleSection>("%+A")).Invoke(this);
            }

            /// <summary>
            /// The hash folds the index list, then the flag; the list hashes through generic
            /// hashing of the object behind IReadOnlyList.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }

                int h = 0;
                h = -1640531527 + (GenericHashWithComparerIntrinsic<IReadOnlyList<int>>(comp, this._sortedVisibleElementIdxs) + ((h << 6) + (h >> 2)));
                h = -1640531527 + ((this._isFirstElementPhantom ? 1 : 0) + ((h << 6) + (h >> 2)));
                return h;
            }

            public override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(QueryListVisibleSection obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (this._isFirstElementPhantom != obj._isFirstElementPhantom)
                        {
                            return false;
                        }

                        return GenericEqualityWithComparerIntrinsic<IReadOnlyList<int>>(comp, this._sortedVisibleElementIdxs, obj._sortedVisibleElementIdxs);
                    }

                    return false;
                }

                if (obj == null)
                {
                    return true;
                }

                return false;
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                var maybeObj = obj as QueryListVisibleSection;
                if (maybeObj != null)
                {
                    return this.Equals(maybeObj, comp);
                }

                return false;
            }

            /// <summary>
            /// Reports section 0, the only section GlobalActivityViews accepts.
            /// </summary>
            int IListVisibleSection.SectionIdx
            {
                get
                {
                    return 0;
                }
            }

            /// <summary>
            /// Interface view of the same mutable flag.
            /// </summary>
            bool IListVisibleSection.IsFirstElementPhantom
            {
                get
                {
                    return this._isFirstElementPhantom;
                }
            }

            IReadOnlyList<int> IListVisibleSection.SortedVisibleElementIdxs
            {
                get
                {
                    return this._sortedVisibleElementIdxs;
                }
            }

            public bool Equals(QueryListVisibleSection obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (this._isFirstElementPhantom != obj._isFirstElementPhantom)
                        {
                            return false;
                        }

                        return GenericEqualityERIntrinsic<IReadOnlyList<int>>(this._sortedVisibleElementIdxs, obj._sortedVisibleElementIdxs);
                    }

                    return false;
                }

                if (obj == null)
                {
                    return true;
                }

                return false;
            }

            public override bool Equals(object obj)
            {
                var maybeObj = obj as QueryListVisibleSection;
                if (maybeObj != null)
                {
                    return this.Equals(maybeObj);
                }

                return false;
            }
        }

        /// <summary>
        /// Single list section over the owning GlobalActivityViews. Elements reads owner.views on
        /// every access, so it follows the owner's current array.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ActivityViewsSection : IListSection
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public GlobalActivityViews owner;
            /// <summary>
            /// The section has no header object.
            /// </summary>
            object IListSection.SectionItem
            {
                get
                {
                    return null;
                }
            }

            IList IListSection.Elements
            {
                get
                {
                    return this.owner.views;
                }
            }
        }

        [RequireQualifiedAccess]
        [CompilationMapping(SourceConstructFlags.Module)]
        public static partial class TimelineNodeDetailsModule
        {
            /// <summary>
            /// Shared detail provider without a callout, prepared by AnnotationsStartup.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Value)]
            public static ITimelineNodeDetails noNodeDetails
            {
                get
                {
                    return AnnotationsStartup.noNodeDetails;
                }
            }

            /// <summary>
            /// Shared empty details record prepared by AnnotationsStartup.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Value)]
            public static TimelineNodeDetails empty
            {
                get
                {
                    return AnnotationsStartup.emptyTimelineNodeDetails;
                }
            }

            /// <summary>
            /// Wraps an array as a one-section list source with the given id; the array is kept by
            /// reference, so later writes to it show up in the list.
            /// </summary>
            [CompilationArgumentCounts(new int[]
            {
            1,
            1
            })]
            internal static IListSource getFlatListSource<T>(Guid id, T[] elements)
            {
                return new TimelineNodeDetailsModule.FlatListSource<T> { id = id, elements = elements };
            }

            /// <summary>
            /// One HashSet shared by every caller through AnnotationsStartup, so a write by one
            /// caller is seen by all others.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Value)]
            internal static HashSet<int> selectedPageIds
            {
                get
                {
                    return AnnotationsStartup.selectedPageIds;
                }
            }

            /// <summary>
            /// Maps a row handle in a node's detail list back to that row's activity id.
            /// Structure-change lists use both parts of the handle; the three other list kinds read
            /// section 0 and use only elementIdx. Empty lists and any line-item kind not listed
            /// give ValueNone.
            /// </summary>
            [CompilationArgumentCounts(new int[]
            {
            1,
            1,
            1
            })]
            public static FSharpValueOption<int> getLineItemActivityId(TimelineNodeDetails details, Simulation.DiffSimulation simulation, ElementHandle handle)
            {
                var matchValue = details.lineItems;
                // Empty line items have no rows, so there is no id to return.
                if (matchValue is EmptyLineItems)
                {
                    return FSharpValueOption<int>.ValueNone;
                }

                if (matchValue is StructureChangesLineItems)
                {
                    var structureChanges = (StructureChangesLineItems)matchValue;
                    var sections = structureChanges.structureChangesListSource.Sections;
                    // Example: handle (2, 5) reads element 5 of section 2. UnboxGeneric throws if
                    // that element is not an ActivityOrRelationshipLineItem, and out-of-range
                    // indices throw from the list access.
                    var lineItem = UnboxGeneric<ActivityOrRelationshipLineItem>(sections[handle.sectionIdx].Elements[handle.elementIdx]);
                    return lineItem.activityView.id;
                }

                if (matchValue is ActivitiesListLineItems)
                {
                    var activitiesListLineItems = (ActivitiesListLineItems)matchValue;
                    // handle.sectionIdx is ignored here; element elementIdx of section 0 is used
                    // whichever section the handle names.
                    var lineItem = UnboxGeneric<ActivityLineItem>(activitiesListLineItems.activitiesListSource.Sections[0].Elements[handle.elementIdx]);
                    return lineItem.activityView.id;
                }

                if (matchValue is ActivityDelayListLineItems)
                {
                    var activityDelayListLineItems = (ActivityDelayListLineItems)matchValue;
                    var lineItem = UnboxGeneric<ActivityOrDelayLineItem>(activityDelayListLineItems.activitiyDelaysListSource.Sections[0].Elements[handle.elementIdx]);
                    return lineItem.activityView.id;
                }

                if (matchValue is RelationshipsListLineItems)
                {
                    var relationshipsListLineItems = (RelationshipsListLineItems)matchValue;
                    var lineItem = UnboxGeneric<ActivityOrRelationshipLineItem>(relationshipsListLineItems.relationshipsListSource.Sections[0].Elements[handle.elementIdx]);
                    return lineItem.activityView.id;
                }

                // Line-item kinds not matched above end here without an id.
                return FSharpValueOption<int>.ValueNone;
            }

            /// <summary>
            /// Header for a grouped section, carrying a category text and a number. Ordered by
            /// ordinal category, then number; hashed number first, then category.
            /// </summary>
            [Serializable]
            [CompilationMapping(SourceConstructFlags.RecordType)]
            public sealed class SectionCategoryHeader : IEquatable<SectionCategoryHeader>, IStructuralEquatable, IComparable<SectionCategoryHeader>, IComparable, IStructuralComparable
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal string _category;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal int _number;
                [CompilationMapping(SourceConstructFlags.Field, 0)]
                public string category
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this._category;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 1)]
                public int number
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this._number;
                    }
                }

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SectionCategoryHeader))]
                public SectionCategoryHeader(string category, int number)
                {
                    this._category = category;
                    this._number = number;
                }

                public override string ToString()
                {
                    return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SectionCategoryHeader, string>>(new PrintfFormat<FSharpFunc<SectionCategoryHeader, string>, Unit, string, string, SectionCategoryHeader>("%+A")).Invoke(this);
                }

                public int CompareTo(SectionCategoryHeader obj)
                {
                    if (this == null)
                    {
                        if (obj == null)
                        {
                            return 0;
                        }

                        return -1;
                    }

                    if (obj == null)
                    {
                        return 1;
                    }

                    int c = string.CompareOrdinal(this._category, obj._category);
                    if (c != 0)
                    {
                        return c;
                    }

                    int number = this._number;
                    int otherNumber = obj._number;
                    // Comparing with (a > b) - (a < b) yields -1, 0 or 1 without subtracting the
                    // numbers, which could overflow: 3 against 7 gives 0 - 1 = -1, and
                    // int.MinValue against 1 still gives -1.
                    return (number > otherNumber ? 1 : 0) - (number < otherNumber ? 1 : 0);
                }

                public int CompareTo(object obj)
                {
                    return this.CompareTo((SectionCategoryHeader)obj);
                }

                public int CompareTo(object obj, IComparer comp)
                {
                    var other = (SectionCategoryHeader)obj;
                    if (this == null)
                    {
                        if (other == null)
                        {
                            return 0;
                        }

                        return -1;
                    }

                    if (other == null)
                    {
                        return 1;
                    }

                    int c = string.CompareOrdinal(this._category, other._category);
                    if (c != 0)
                    {
                        return c;
                    }

                    int number = this._number;
                    int otherNumber = other._number;
                    return (number > otherNumber ? 1 : 0) - (number < otherNumber ? 1 : 0);
                }

                public int GetHashCode(IEqualityComparer comp)
                {
                    if (this == null)
                    {
                        return 0;
                    }

                    int h = 0;
                    h = -1640531527 + (this._number + ((h << 6) + (h >> 2)));
                    object category = this._category;
                    int hash;
                    if (category == null)
                    {
                        hash = 0;
                    }
                    else
                    {
                        hash = ((string)category).GetHashCode();
                    }

                    h = -1640531527 + (hash + ((h << 6) + (h >> 2)));
                    return h;
                }

                public override int GetHashCode()
                {
                    return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
                }

                /// <summary>
                /// Ordinal category equality, then numeric equality; comp is not consulted for
                /// either field.
                /// </summary>
                public bool Equals(SectionCategoryHeader obj, IEqualityComparer comp)
                {
                    if (this != null)
                    {
                        if (obj != null)
                        {
                            if (!string.Equals(this._category, obj._category))
                            {
                                return false;
                            }
                            return this._number == obj._number;
                        }

                        return false;
                    }

                    if (obj == null)
                    {
                        return true;
                    }

                    return false;
                }

                public bool Equals(object obj, IEqualityComparer comp)
                {
                    var tupledArg = new Tuple<SectionCategoryHeader, SectionCategoryHeader>(this, obj as SectionCategoryHeader);
                    if (tupledArg != null && tupledArg.Item1 is SectionCategoryHeader && tupledArg.Item2 is SectionCategoryHeader)
                    {
                        return tupledArg.Item1.Equals(tupledArg.Item2, comp);
                    }

                    return false;
                }

                public bool Equals(SectionCategoryHeader obj)
                {
                    if (this != null)
                    {
                        if (obj != null)
                        {
                            if (!string.Equals(this._category, obj._category))
                            {
                                return false;
                            }
                            return this._number == obj._number;
                        }

                        return false;
                    }

                    if (obj == null)
                    {
                        return true;
                    }

                    return false;
                }

                public override bool Equals(object obj)
                {
                    var maybeObj = obj as SectionCategoryHeader;
                    if (maybeObj != null)
                    {
                        return this.Equals(maybeObj);
                    }

                    return false;
                }
            }

            /// <summary>
            /// Detail provider whose callout data is always ValueNone.
            /// </summary>
            [Serializable]
            [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
            [SpecialName]
            [CompilationMapping(SourceConstructFlags.Closure)]
            internal sealed class NoCalloutNodeDetails : ITimelineNodeDetails
            {
                FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData
                {
                    get
                    {
                        return FSharpValueOption<GeometryCalloutData>.ValueNone;
                    }
                }
            }

            /// <summary>
            /// Section over a plain array; arrays implement IList, so Elements returns the array
            /// itself, and SectionItem is null.
            /// </summary>
            [Serializable]
            [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
            [SpecialName]
            [CompilationMapping(SourceConstructFlags.Closure)]
            internal sealed class FlatListSection<T> : IListSection
            {
                public T[] elements;
                object IListSection.SectionItem
                {
                    get
                    {
                        return null;
                    }
                }

                IList IListSection.Elements
                {
                    get
                    {
                        return this.elements;
                    }
                }
            }

            /// <summary>
            /// List source holding an id and an array.
            /// </summary>
            [Serializable]
            [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
            [SpecialName]
            [CompilationMapping(SourceConstructFlags.Closure)]
            internal sealed class FlatListSource<T> : IListSource
            {
                public Guid id;
                public T[] elements;
                Guid IListSource.Id
                {
                    get
                    {
                        return this.id;
                    }
                }

                /// <summary>
                /// Each read builds a new one-element section array around a new FlatListSection
                /// that shares this.elements, so callers get new wrappers but the same elements.
                /// </summary>
                IReadOnlyList<IListSection> IListSource.Sections
                {
                    get
                    {
                        return new IListSection[]
                        {
                        new TimelineNodeDetailsModule.FlatListSection<T>
                        {
                            elements = this.elements
                        }
                        };
                    }
                }
            }

            /// <summary>
            /// Function object that turns a list section into a sequence of
            /// ActivityOrRelationshipLineItem.
            /// </summary>
            [Serializable]
            internal sealed class CastLineItems : FSharpFunc<IListSection, IEnumerable<TimelineNodeDetailsModule.ActivityOrRelationshipLineItem>>
            {
                [DebuggerNonUserCode]
                internal CastLineItems()
                {
                }

                /// <summary>
                /// Seq.cast is lazy: an element of another type throws InvalidCastException only
                /// when the sequence reaches it, not when Invoke returns.
                /// </summary>
                public override IEnumerable<TimelineNodeDetailsModule.ActivityOrRelationshipLineItem> Invoke(IListSection section)
                {
                    var enumerable = section.Elements;
                    return SeqModule.Cast<TimelineNodeDetailsModule.ActivityOrRelationshipLineItem>(enumerable);
                }

                /// <summary>
                /// Single stateless instance reused by callers.
                /// </summary>
                internal static readonly TimelineNodeDetailsModule.CastLineItems Instance = new TimelineNodeDetailsModule.CastLineItems();
            }

            [Serializable]
            [CompilationMapping(SourceConstructFlags.ObjectType)]
            public partial class ActivityOrRelationshipLineItem : INotifyPropertyChanged
            {
                /// <summary>
                /// Row state for a structure-change or relationship list row: relationship text,
                /// line type, two highlight flags, an optional id, the activity view, a change
                /// event and callout visibility.
                /// </summary>
                internal string relType;
                internal StructureChangesLineItemType lineType;
                internal bool isHighlightedRel;
                internal bool isHighlightedAct;
                /// <summary>
                /// Kept apart from activityView; getLineItemActivityId returns activityView.id, not
                /// this field.
                /// </summary>
                internal FSharpValueOption<int> id;
                internal GlobalActivityView activityView;
                internal FSharpEvent<PropertyChangedEventHandler, PropertyChangedEventArgs> ev;
                internal bool isCalloutVisible;
            }
        }

        [RequireQualifiedAccess]
        [CompilationMapping(SourceConstructFlags.Module)]
        public static partial class VertexHoverData
        {
            /// <summary>
            /// Shared placeholder activity view model from AnnotationsStartup.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Value)]
            internal static ActivityViewModel emptyActivityViewModel
            {
                get
                {
                    return AnnotationsStartup.emptyActivityViewModel;
                }
            }

            /// <summary>
            /// Shared hover data for a vertex with nothing to show.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Value)]
            public static Da.Shared.VertexHoverData empty
            {
                get
                {
                    return AnnotationsStartup.emptyVertexHoverData;
                }
            }

            /// <summary>
            /// Collects the predecessor vertices of a tree node. Edges from twrChildEdges are
            /// visited first, then calculationChildEdges; an edge is kept when its relationship
            /// word has the top bit set and the child's vertex style is not SurrogatedOnly. Each
            /// kept edge adds the child node with the edge's parentEdgeIdx, and nothing removes
            /// duplicates, so a child reached through both lists appears twice.
            /// </summary>
            internal static void addPredecessorIdPairs(TypedIndexArray<RelationshipInputs> predRelationships, NetworkRenderInputs networkRendering, TreeNode treeNode, List<VertexEdgeIdPair> predecessorIdPairs, Unit unitVar)
            {
                foreach (TreeEdge forChildEdge in treeNode.twrChildEdges)
                {
                    int childNode = forChildEdge.childNode.node;
                    RelationshipInputs childRelationship = predRelationships.rawArrayUnsafe[forChildEdge.relationshipId];
                    // ANDing with int.MinValue isolates the top bit, so the test passes exactly
                    // when the packed word is negative. relationshipId indexes the raw
                    // relationship array, and the vertex style is looked up by the child's node
                    // number.
                    if ((childRelationship.exists_ignored_hasLag_unused_isFinal_relType_id & int.MinValue) != 0 && networkRendering.VertexData[childNode].style != VertexStyle.SurrogatedOnly)
                    {
                        predecessorIdPairs.Add(new VertexEdgeIdPair(childNode, forChildEdge.parentEdgeIdx));
                    }
                }

                // The same filter over the calculation edges; the result keeps the order of the
                // two lists.
                foreach (TreeEdge forChildEdge in treeNode.calculationChildEdges)
                {
                    int childNode = forChildEdge.childNode.node;
                    RelationshipInputs childRelationship = predRelationships.rawArrayUnsafe[forChildEdge.relationshipId];
                    if ((childRelationship.exists_ignored_hasLag_unused_isFinal_relType_id & int.MinValue) != 0 && networkRendering.VertexData[childNode].style != VertexStyle.SurrogatedOnly)
                    {
                        predecessorIdPairs.Add(new VertexEdgeIdPair(childNode, forChildEdge.parentEdgeIdx));
                    }
                }
            }

            /// <summary>
            /// Builds the constraint color and display text for one activity, returned in the
            /// six-slot layout activityViewModel uses: color first, constraint text last, the four
            /// middle slots empty. Dates are shown as abbreviated weekday, day, abbreviated month,
            /// two-digit year and 24-hour time.
            /// </summary>
            internal static ValueTuple<Color, string, string, string, string, string> constraintColorAndLabel(ScheduleInputs<UnifiedCalendarVersion> inputs, int actId, Unit unitVar)
            {
                const string dateFormat = "ddd, d-MMM-yy H:mm";

                // Text for a late bound. Anything that is not FinishOnOrBefore is treated as
                // StartOnOrBefore, and any further case would throw InvalidCastException at the
                // cast.
                string lateLabel(LateDateConstraint late)
                {
                    if (late is LateDateConstraint.FinishOnOrBefore finishOnOrBefore)
                    {
                        return "Finish On Or Before " + finishOnOrBefore.Item.ToString(dateFormat);
                    }

                    return "Start On Or Before " + ((LateDateConstraint.StartOnOrBefore)late).Item.ToString(dateFormat);
                }

                ActivityConstraint constraint = inputs.activityConstraints.rawArrayUnsafe[actId];
                ValueTuple<Color, string> colorAndLabel;
                // Single-date constraints map one-to-one to a color and label. Range constraints
                // come in two shapes: EarlyDate carries an early bound with an optional late one,
                // and LateDate carries a late bound with an optional early one. Whenever both
                // bounds exist, the early bound chooses the color and leads the text, with the
                // late bound in parentheses.
                switch (constraint)
                {
                    case ActivityConstraint.StartOn startOn:
                        colorAndLabel = (ActivityConstraintColors.startOn, "Start On " + startOn.Item.ToString(dateFormat));
                        break;
                    case ActivityConstraint.FinishOn finishOn:
                        colorAndLabel = (ActivityConstraintColors.finishOn, "Finish On " + finishOn.Item.ToString(dateFormat));
                        break;
                    case ActivityConstraint.MandatoryStart mandatoryStart:
                        colorAndLabel = (ActivityConstraintColors.mandatoryStartOn, "Mandatory Start On " + mandatoryStart.Item.ToString(dateFormat));
                        break;
                    case ActivityConstraint.MandatoryFinish mandatoryFinish:
                        colorAndLabel = (ActivityConstraintColors.mandatoryFinishOn, "Mandatory Finish On " + mandatoryFinish.Item.ToString(dateFormat));
                        break;
                    // The early bound is always present here; the late bound is optional.
                    case ActivityConstraint.EarlyDate earlyDate:
                    {
                        var (early, late) = earlyDate.Item;
                        if (early is EarlyDateConstraint.FinishOnOrAfter finishOnOrAfter)
                        {
                            DateTime date = finishOnOrAfter.Item;
                            // Example: FinishOnOrAfter with a late StartOnOrBefore gives the
                            // finishOnOrAfter color and "Finish On Or After <date> (and Start On
                            // Or Before <date>)"; without a late bound only the first part
                            // appears.
                            colorAndLabel = late.IsNone
                                ? (ActivityConstraintColors.finishOnOrAfter, "Finish On Or After " + date.ToString(dateFormat))
                                : (ActivityConstraintColors.finishOnOrAfter, $"Finish On Or After {date.ToString(dateFormat)} (and {lateLabel(late.Item)})");
                        }
                        else
                        {
                            // Any early bound that is not FinishOnOrAfter is cast to
                            // StartOnOrAfter.
                            DateTime date = ((EarlyDateConstraint.StartOnOrAfter)early).Item;
                            colorAndLabel = late.IsNone
                                ? (ActivityConstraintColors.startOnOrAfter, "Start On Or After " + date.ToString(dateFormat))
                                : (ActivityConstraintColors.startOnOrAfter, $"Start On Or After {date.ToString(dateFormat)} (and {lateLabel(late.Item)})");
                        }
                        break;
                    }
                    // The late bound is always present here; the early bound is optional.
                    case ActivityConstraint.LateDate lateDate:
                    {
                        var (late, early) = lateDate.Item;
                        // A lone late bound takes its own color. With an early bound present, the
                        // early one leads just as in the EarlyDate case, so both encodings of the
                        // same pair render identically.
                        if (early.IsNone)
                        {
                            if (late is LateDateConstraint.FinishOnOrBefore finishOnOrBefore)
                            {
                                colorAndLabel = (ActivityConstraintColors.finishOnOrBefore, "Finish On Or Before " + finishOnOrBefore.Item.ToString(dateFormat));
                            }
                            else
                            {
                                colorAndLabel = (ActivityConstraintColors.startOnOrBefore, "Start On Or Before " + ((LateDateConstraint.StartOnOrBefore)late).Item.ToString(dateFormat));
                            }
                        }
                        else if (early.Item is EarlyDateConstraint.FinishOnOrAfter finishOnOrAfter)
                        {
                            // Late bound paired with a FinishOnOrAfter early bound: the early
                            // color leads and the late text follows in parentheses.
                            colorAndLabel = (ActivityConstraintColors.finishOnOrAfter, $"Finish On Or After {finishOnOrAfter.Item.ToString(dateFormat)} (and {lateLabel(late)})");
                        }
                        else
                        {
                            DateTime date = ((EarlyDateConstraint.StartOnOrAfter)early.Item).Item;
                            colorAndLabel = (ActivityConstraintColors.startOnOrAfter, $"Start On Or After {date.ToString(dateFormat)} (and {lateLabel(late)})");
                        }
                        break;
                    }
                    // Remaining constraints: As Late As Possible gets the alap color, and
                    // everything else is labelled As Soon As Possible.
                    default:
                        colorAndLabel = constraint.IsAsLateAsPossible
                            ? (ActivityConstraintColors.alap, "As Late As Possible")
                            : (ActivityConstraintColors.asap, "As Soon As Possible");
                        break;
                }

                // The label goes into the sixth slot, the constraintLabel position when
                // activityViewModel unpacks the tuple.
                return (colorAndLabel.Item1, "", "", "", "", colorAndLabel.Item2);
            }

            /// <summary>
            /// Builds the display model for one activity. It reads the activity's inputs, derives
            /// start and finish from actual times or remaining schedule results, takes total float
            /// as the smaller of start and finish float, picks a color and labels according to the
            /// network colors mode, and marks the activity found when the find state targets it.
            /// All per-activity arrays are indexed by actId directly, so they must share one id
            /// space.
            /// </summary>
            internal static ActivityViewModel activityViewModel<TGanttViewState>(DatasetModel<TGanttViewState> model, DateTime baseDate, UnifiedNetwork globalNetwork, ScheduleInputs<UnifiedCalendarVersion> inputs, TypedIndexArray<int> actStartFloats, TypedIndexArray<int> actFinishFloats, TypedIndexArray<int> actRemStarts, TypedIndexArray<int> actRemFinishes, OverlayNodeGlowStyle glowStyle, OverlayEdgeStyle predEdgeStyle, int actId)
            {
                ActivityInputs activity = inputs.activities.rawArrayUnsafe[actId];
                // The low three bits of the packed word hold the activity type: a word of 26
                // (binary 11010) gives 26 & 7 = 2.
                var activityType = (ActivityType)(activity.predsOffset_activityType & 7);
                // int.MaxValue marks a missing actual date, so any smaller value counts as
                // recorded.
                bool hasActualStart = activity.actualStartR < int.MaxValue;
                bool hasActualFinish = activity.actualFinishR < int.MaxValue;

                DateTime start;
                // A finish milestone has no start, so its start is set to DateTime.MaxValue. Other
                // types use the actual start when present.
                if (activityType == ActivityType.FinishMilestone)
                {
                    start = DateTime.MaxValue;
                }
                else if (hasActualStart)
                {
                    // Schedule times are minute offsets from baseDate: an actualStartR of 90 gives
                    // baseDate plus one hour thirty.
                    start = baseDate.AddMinutes((double)activity.actualStartR);
                }
                else
                {
                    // Without an actual start, the remaining-schedule start for actId is used.
                    start = baseDate.AddMinutes((double)actRemStarts.rawArrayUnsafe[actId]);
                }

                DateTime finish;
                // A start milestone has no finish, so its finish is set to DateTime.MaxValue;
                // otherwise the actual or the remaining finish is used as for the start.
                if (activityType == ActivityType.StartMilestone)
                {
                    finish = DateTime.MaxValue;
                }
                else if (hasActualFinish)
                {
                    finish = baseDate.AddMinutes((double)activity.actualFinishR);
                }
                else
                {
                    finish = baseDate.AddMinutes((double)actRemFinishes.rawArrayUnsafe[actId]);
                }

                int startFloat = actStartFloats.rawArrayUnsafe[actId];
                int finishFloat = actFinishFloats.rawArrayUnsafe[actId];
                // Total float is the smaller of the two floats: a start float of 480 and a finish
                // float of 120 give 120.
                int totalFloat = startFloat < finishFloat ? startFloat : finishFloat;
                int remainingDuration = activity.rd;

                var views = model.scheduleElementViews;
                ValueTuple<Color, string, string, string, string, string> colorAndLabels;
                // One branch per colors mode fills a six-slot tuple (color, WBS code, WBS name,
                // calendar name, time label, constraint label); each mode fills its own slots and
                // leaves the rest empty, and unrecognised modes get gray with no labels.
                switch (model.networkView.colorsMode.Tag)
                {
                    case ColorsMode.Tags.Wbs:
                    {
                        // The activity's WBS node is looked up, then its colorAncestorId picks the
                        // node whose color, code and name are shown, so an activity is labelled
                        // with that ancestor rather than with its own node.
                        int wbsNodeId = inputs.activityWbsNodes.rawArrayUnsafe[actId];
                        WbsNodeView wbsNodeView = views.wbsNodeViews.rawArrayUnsafe[wbsNodeId];
                        WbsNodeView colorNodeView = views.wbsNodeViews.rawArrayUnsafe[wbsNodeView.node.colorAncestorId];
                        colorAndLabels = (colorNodeView.node.color, colorNodeView.code, colorNodeView.node.name, "", "", "");
                        break;
                    }
                    case ColorsMode.Tags.Calendar:
                    {
                        // Two-step lookup: activity.calendarId selects a calendar version, and
                        // that version's calId selects the calendar view that supplies color and
                        // name.
                        UnifiedCalendarVersion calendarVersion = inputs.calendarVersions.rawArrayUnsafe[activity.calendarId];
                        CalendarView calendarView = views.calendarViews.rawArrayUnsafe[calendarVersion.calId];
                        colorAndLabels = (calendarView.color, "", "", calendarView.calendar.calName, "", "");
                        break;
                    }
                    case ColorsMode.Tags.Constraint:
                        colorAndLabels = constraintColorAndLabel(inputs, actId, null);
                        break;
                    case ColorsMode.Tags.StartDate:
                        // Colors by the derived start date; a finish milestone's MaxValue start
                        // lies outside the colorer's months and so gets gray and the fallback
                        // label.
                        colorAndLabels = (views.timeColorer.GetColor(start), "", "", "", views.timeColorer.GetLabel(start), "");
                        break;
                    case ColorsMode.Tags.FinishDate:
                        // The same as the start-date branch but on the finish date, so a start
                        // milestone is gray here.
                        colorAndLabels = (views.timeColorer.GetColor(finish), "", "", "", views.timeColorer.GetLabel(finish), "");
                        break;
                    default:
                        colorAndLabels = (Helpers.Colors.gray, "", "", "", "", "");
                        break;
                }

                // The tuple is unpacked by position, so the slot order in every branch above and
                // in constraintColorAndLabel must match these names.
                var (color, wbsCode, wbsName, calendarName, _, constraintLabel) = colorAndLabels;

                // isFound is true only when a target is set, it carries an id, find is active and
                // that id equals actId; any missing piece leaves it false.
                bool isFound = false;
                var activityToFind = model.activityFind.activity;
                if (activityToFind.IsSome && activityToFind.Item.activityId.IsSome)
                {
                    isFound = model.activityFind.isActive && actId == activityToFind.Item.activityId.Item;
                }

                // The code comes from the network's code table by actId, while the name takes an
                // extra hop through activityNames into the shared string table.
                string code = globalNetwork._activityCodes.rawArrayUnsafe[actId];
                string name = globalNetwork._strings.rawArrayUnsafe[inputs.activityNames.rawArrayUnsafe[actId]];
                // Actual markers are shown only when an actual exists and the date was not
                // replaced by the MaxValue milestone value, so a finish milestone with a recorded
                // actual start still hides it.
                bool showActualStart = hasActualStart && !DateTime.Equals(start, DateTime.MaxValue);
                bool showActualFinish = hasActualFinish && !DateTime.Equals(finish, DateTime.MaxValue);
                return new ActivityViewModel(FSharpValueOption<int>.NewValueSome(actId), code, name, color, wbsCode, wbsName, calendarName, constraintLabel, start, finish, showActualStart, showActualFinish, totalFloat, remainingDuration, glowStyle, predEdgeStyle, isFound);
            }

            /// <summary>
            /// Builds the view model for a vertex that stands for a simple chain of activities.
            /// matchValue must be a SimpleChain; any other node type throws InvalidCastException at
            /// the first cast. Each link becomes an activity view model with a critical glow from
            /// its remaining float and an edge style from its incoming relationship, and the array
            /// is reversed before being wrapped.
            /// </summary>
            internal static VertexViewModel activityChainViewModel<TGanttViewState>(DatasetModel<TGanttViewState> model, DateTime baseDate, UnifiedNetwork globalNetwork, TypedIndexArray<UnifiedRel> globalRels, ScheduleInputs<UnifiedCalendarVersion> inputs, TypedIndexArray<int> actStartFloats, TypedIndexArray<int> actFinishFloats, TypedIndexArray<WeakCriticality> actWeakCriticality, TypedIndexArray<int> actRemStarts, TypedIndexArray<int> actRemFinishes, NodeType matchValue, Unit unitVar)
            {
                ChainLink[] links = ((NodeType.SimpleChain)matchValue).item;
                if (links == null)
                {
                    throw new ArgumentNullException("array");
                }

                // One view model per link, filled by index so that position i matches link i until
                // the reversal.
                var activityViewModels = new ActivityViewModel[links.Length];
                for (int i = 0; i < activityViewModels.Length; i++)
                {
                    ChainLink link = links[i];
                    int actId = link.activityId;
                    ActivityInputs activity = inputs.activities.rawArrayUnsafe[actId];
                    int startFloat = actStartFloats.rawArrayUnsafe[actId];
                    int finishFloat = actFinishFloats.rawArrayUnsafe[actId];
                    int totalFloat = startFloat < finishFloat ? startFloat : finishFloat;
                    // An activity with an actual finish gets int.MaxValue as remaining float, so
                    // it never glows critical; otherwise the total float is used.
                    int remainingFloat = activity.actualFinishR < int.MaxValue ? int.MaxValue : totalFloat;
                    // Zero or negative float counts as critical: floats of 0 or -60 glow, and 1
                    // does not.
                    OverlayNodeGlowStyle glowStyle = remainingFloat <= 0 ? OverlayNodeGlowStyle.Critical : OverlayNodeGlowStyle.None;

                    OverlayEdgeStyle predEdgeStyle;
                    // A link without a relationship id has no incoming edge to style.
                    if (link.relationshipId.IsNone)
                    {
                        predEdgeStyle = OverlayEdgeStyle.None;
                    }
                    else
                    {
                        UnifiedRel rel = globalRels.rawArrayUnsafe[link.relationshipId.Item];
                        // The edge is critical only when both the predecessor and the successor
                        // have either of the bits worth 4 or 8 set in their weak-criticality data:
                        // data 4 and 9 qualify, while data 4 and 2 do not, since 2 & 12 = 0.
                        bool bothCritical =
                            (actWeakCriticality.rawArrayUnsafe[rel.predActId].data & 12) != 0
                            && (actWeakCriticality.rawArrayUnsafe[rel.succActId].data & 12) != 0;
                        predEdgeStyle = bothCritical ? OverlayEdgeStyle.Critical : OverlayEdgeStyle.Normal;
                    }

                    // The glow and edge style are passed through unchanged to activityViewModel,
                    // which builds the rest.
                    activityViewModels[i] = activityViewModel<TGanttViewState>(model, baseDate, globalNetwork, inputs, actStartFloats, actFinishFloats, actRemStarts, actRemFinishes, glowStyle, predEdgeStyle, link.activityId);
                }

                // The finished array is reversed, so links a, b, c come out as c, b, a.
                Array.Reverse<ActivityViewModel>(activityViewModels);
                return VertexViewModel.NewActivityChainViewModel(new ActivityChainViewModel(activityViewModels));
            }

            /// <summary>
            /// Function object, invoked for a parent edge of a tree node, that appends successor
            /// vertex pairs to a shared list. It holds the relationship inputs, the visual
            /// structure, the render inputs and the target list.
            /// </summary>
            [Serializable]
            internal sealed class AddSuccessorIdPair : FSharpFunc<TreeEdge, Unit>
            {
                public TypedIndexArray<RelationshipInputs> predRelationships;
                public ScheduleStructure.VisualStructure visual;
                public NetworkRenderInputs networkRendering;
                public List<VertexEdgeIdPair> successorIdPairs;
                [DebuggerNonUserCode]
                internal AddSuccessorIdPair(TypedIndexArray<RelationshipInputs> predRelationships, ScheduleStructure.VisualStructure visual, NetworkRenderInputs networkRendering, List<VertexEdgeIdPair> successorIdPairs)
                {
                    this.predRelationships = predRelationships;
                    this.visual = visual;
                    this.networkRendering = networkRendering;
                    this.successorIdPairs = successorIdPairs;
                }

                /// <summary>
                /// An edge with a relationship whose top bit is clear is skipped. Otherwise an edge
                /// with a parent index adds the parent node unless that vertex's style is
                /// SurrogatedOnly, and an edge without a parent index adds the root of the visual
                /// tree with a null edge index.
                /// </summary>
                public override Unit Invoke(TreeEdge parentEdge)
                {
                    // A negative relationship id means there is no relationship word to test, and
                    // such edges go straight on to the parent checks.
                    if (parentEdge.relationshipId >= 0)
                    {
                        RelationshipInputs parentRel = predRelationships.rawArrayUnsafe[parentEdge.relationshipId];
                        if ((parentRel.exists_ignored_hasLag_unused_isFinal_relType_id & int.MinValue) == 0)
                        {
                            return null;
                        }
                    }

                    // A parent edge index of zero or more identifies a real parent; a
                    // SurrogatedOnly parent is left out but still ends the call without reaching
                    // the root case.
                    if (parentEdge.parentEdgeIdx >= 0)
                    {
                        int parentNode = parentEdge.parentNode.node;
                        if (networkRendering.VertexData[parentNode].style != VertexStyle.SurrogatedOnly)
                        {
                            successorIdPairs.Add(new VertexEdgeIdPair(parentNode, parentEdge.parentEdgeIdx));
                        }

                        return null;
                    }

                    // Edges without a parent index attach to node 0 of the visual tree, paired
                    // with a null edge index because no edge leads there.
                    int wbsRoot = visual.tree.nodes.rawArrayUnsafe[0].node;
                    successorIdPairs.Add(new VertexEdgeIdPair(wbsRoot, default(int?)));
                    return null;
                }
            }
        }
    }
}
