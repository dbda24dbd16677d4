// The Annotations module's start-up values, colour comparison, SetDefaultsCommand and the timeline node details'
// line items, as Annotations.cs calls them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Microsoft.FSharp.Control;
using Controls;
using Da.Shared;
using Microsoft.FSharp.Core;

namespace Da
{
    /// <summary>A list in sections that the details pane shows (no search): its id and its sections.</summary>
    public interface IListSource
    {
        Guid Id { get; }
        IReadOnlyList<IListSection> Sections { get; }
    }

    /// <summary>The values of the Annotations module, set when the module starts.</summary>
    internal static class AnnotationsStartup
    {
        /// <summary>The hues (degrees) the views take their colours from, spaced around the colour wheel.</summary>
        internal static readonly double[] hues = { 0.0, 30.0, 60.0, 120.0, 180.0, 210.0, 240.0, 270.0, 300.0, 330.0 };

        // The colours of the activity constraints in the network.
        internal static readonly Color asap = new Color(200, 200, 200);
        internal static readonly Color startOn = new Color(46, 139, 87);
        internal static readonly Color finishOn = new Color(70, 130, 180);
        internal static readonly Color mandatoryStartOn = new Color(178, 34, 34);
        internal static readonly Color mandatoryFinishOn = new Color(128, 0, 128);
        internal static readonly Color startOnOrAfter = new Color(154, 205, 50);
        internal static readonly Color finishOnOrAfter = new Color(100, 149, 237);
        internal static readonly Color startOnOrBefore = new Color(255, 165, 0);
        internal static readonly Color finishOnOrBefore = new Color(255, 99, 71);
        internal static readonly Color alap = new Color(105, 105, 105);

        /// <summary>The details of no node: nothing to show, no callout.</summary>
        internal static readonly ITimelineNodeDetails noNodeDetails = new Annotations.TimelineNodeDetailsModule.NoCalloutNodeDetails();

        /// <summary>Details with no title, no description, no line items, no callout and no push/pull.</summary>
        internal static readonly Annotations.TimelineNodeDetails emptyTimelineNodeDetails = new Annotations.TimelineNodeDetails(
            Array.Empty<TextFragment>(), null, Annotations.TimelineNodeDetailsModule.EmptyLineItems.Instance,
            Annotations.TimelineNodeDetailsModule.EmptyLineItems.Instance, GeometryCalloutDataModule.empty, PushPullSummaryModule.empty);

        /// <summary>The annotation pages selected in the details pane.</summary>
        internal static readonly HashSet<int> selectedPageIds = new HashSet<int>();

        /// <summary>The view model of no activity.</summary>
        internal static readonly ActivityViewModel emptyActivityViewModel = new ActivityViewModel(
            FSharpValueOption<int>.ValueNone, "", "", Helpers.Colors.gray, "", "", "", "", DateTime.MaxValue, DateTime.MaxValue,
            false, false, 0, 0, OverlayNodeGlowStyle.None, OverlayEdgeStyle.None, false);

        /// <summary>The hover data of no vertex: the empty activity, no neighbours.</summary>
        internal static readonly VertexHoverData emptyVertexHoverData = new VertexHoverData(
            VertexViewModel.NewActivityViewModel(emptyActivityViewModel), Array.Empty<VertexEdgeIdPair>(), Array.Empty<VertexEdgeIdPair>());
    }

    /// <summary>Colours compare as F# compares the record: red, then green, then blue.</summary>
    internal static class ColorComparison
    {
        internal static int CompareTo(this Color color, Color other, System.Collections.IComparer comp)
        {
            int c = color.r.CompareTo(other.r);
            if (c != 0) return c;
            c = color.g.CompareTo(other.g);
            return c != 0 ? c : color.b.CompareTo(other.b);
        }
    }

    public static partial class Annotations
    {
        /// <summary>
        /// Stores the simulation settings the VM shows as the database's defaults (the global settings
        /// getSimulationParameterDefaults reads) and shows them as the VM's defaults. It can run while they diverge.
        /// </summary>
        public partial class SetDefaultsCommand
        {
            bool ICommand.CanExecute(object parameter) => vm.DivergesFromDefaults;

            void ICommand.Execute(object parameter)
            {
                Database.tryWriteGlobalSetting(database, "default activity progress mode (RD changes)", Serialization.ActivityProgressMode.serialize(vm.ActivityProgressMode));
                Database.tryWriteGlobalSetting(database, "default treat irregular actuals as progress", vm.TreatIrregularActualsAsProgress ? "true" : "false");
                Database.tryWriteGlobalSetting(database, "default create synthetic actuals", vm.UseSyntheticActuals ? "true" : "false");
                vm.DefaultActivityProgressMode = vm.ActivityProgressMode;
                vm.DefaultTreatIrregularActualsAsProgress = vm.TreatIrregularActualsAsProgress;
                vm.DefaultUseSyntheticActuals = vm.UseSyntheticActuals;
                ev.Trigger(this, EventArgs.Empty);
            }

            event EventHandler ICommand.CanExecuteChanged
            {
                add => ev.Publish.AddHandler(value);
                remove => ev.Publish.RemoveHandler(value);
            }
        }

        public static partial class TimelineNodeDetailsModule
        {
            /// <summary>No line items (also the empty description).</summary>
            public sealed class EmptyLineItems : ITimelineEventLineItems, ITimelineEventDescription
            {
                public static readonly EmptyLineItems Instance = new EmptyLineItems();
                private EmptyLineItems() { }
            }

            /// <summary>The structure changes of a revision: sections of ActivityOrRelationshipLineItems.</summary>
            public sealed class StructureChangesLineItems : ITimelineEventLineItems
            {
                public readonly IListSource structureChangesListSource;
                public StructureChangesLineItems(IListSource structureChangesListSource) => this.structureChangesListSource = structureChangesListSource;
            }

            /// <summary>A flat list of ActivityLineItems.</summary>
            public sealed class ActivitiesListLineItems : ITimelineEventLineItems
            {
                public readonly IListSource activitiesListSource;
                public ActivitiesListLineItems(IListSource activitiesListSource) => this.activitiesListSource = activitiesListSource;
            }

            /// <summary>A flat list of ActivityOrDelayLineItems.</summary>
            public sealed class ActivityDelayListLineItems : ITimelineEventLineItems
            {
                public readonly IListSource activitiyDelaysListSource;
                public ActivityDelayListLineItems(IListSource activitiyDelaysListSource) => this.activitiyDelaysListSource = activitiyDelaysListSource;
            }

            /// <summary>A flat list of relationships (ActivityOrRelationshipLineItems).</summary>
            public sealed class RelationshipsListLineItems : ITimelineEventLineItems
            {
                public readonly IListSource relationshipsListSource;
                public RelationshipsListLineItems(IListSource relationshipsListSource) => this.relationshipsListSource = relationshipsListSource;
            }

            /// <summary>A line showing one activity.</summary>
            public sealed class ActivityLineItem
            {
                public readonly Types.GlobalActivityView activityView;
                public ActivityLineItem(Types.GlobalActivityView activityView) => this.activityView = activityView;
            }

            /// <summary>A line showing one activity and its delay.</summary>
            public sealed class ActivityOrDelayLineItem
            {
                public readonly Types.GlobalActivityView activityView;
                public readonly double delay;
                public ActivityOrDelayLineItem(Types.GlobalActivityView activityView, double delay)
                {
                    this.activityView = activityView;
                    this.delay = delay;
                }
            }

            public partial class ActivityOrRelationshipLineItem
            {
                event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
                {
                    add => ev.Publish.AddHandler(value);
                    remove => ev.Publish.RemoveHandler(value);
                }
            }
        }
    }
}
