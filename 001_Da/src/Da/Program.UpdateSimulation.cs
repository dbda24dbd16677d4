// The handler of Msg.DatasetInitialized (updateSimulation, Da/Program.Update.cs) and the first views of an analysed dataset it
// builds: the schedule element views (activities, calendars, constraints, WBS nodes, months), the first network and
// timeline states and the activity find state, as the readers of those fields use them
// (Program.cs, Annotations.cs, TimelineDetails.cs) and the helper closures CalendarGroupFirstProject..VisualRenderInputs (Da/Program.CalculationClosures.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using UtilFs.Collections;
using Da.Shared;
using TimelineNodeSelection = System.ValueTuple<Microsoft.FSharp.Core.FSharpValueOption<int>, bool, int, Controls.SuperListBoxSelectionOffsetMode>;
using MsgCmd = Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;

namespace Da
{
    public static partial class Program
    {
        /// The dataset is analysed (Msg.DatasetInitialized): its model (settings as analysed, views, the first timeline,
        /// network and Gantt states, the report) goes into the Model, the calculation modal closes, the timeline list box
        /// is filled, the Gantt controller gets the rows, the report's table of contents its sections and the first timeline
        /// node is selected.
        internal static Tuple<Model, MsgCmd> updateSimulation(Types.ApplicationContext appCtx, Msg msg, Model model, Unit unitVar)
        {
            // The cast throws for any other Msg case, so this handler must only be given
            // Msg.DatasetInitialized.
            var initialized = (Msg.DatasetInitialized)msg;
            Guid datasetId = initialized.item2;
            string name = initialized.item3;
            DelayCalculation.ScheduleInputsOutputsCache cache = initialized.item4;
            DelayCalculation.PartitionedDataset partitioned = initialized.item5;
            var unifiedSchedule = partitioned.unified.schedule;

            var scheduleElementViews = createScheduleElementViews(partitioned);

            var parameters = partitioned.simulated.simulationParameters;
            // Only a backward pass that targets an activity yields a target id; any other target
            // gives ValueNone, and that is what GetActivityElementHandle receives.
            FSharpValueOption<int> targetActivityId = parameters.target is Drarotro.Scheduling.Engine.BackwardPassTarget.Activity activity
                ? FSharpValueOption<int>.NewValueSome(activity.Item)
                : FSharpValueOption<int>.ValueNone;
            var settingsVM = new Annotations.SimulationSettingsVM(appCtx.database, parameters.progressMode,
                parameters.treatIrregularActualsAsProgress, parameters.createSyntheticActuals);
            // The settings hold nearCriticalMax divided by 60, so 480 becomes 8.0; the parameters
            // keep the undivided value.
            var simulationSettings = new Annotations.SimulationSettings(parameters.target,
                scheduleElementViews.activityViews.GetActivityElementHandle(targetActivityId), false, parameters.nearCriticalMax / 60.0,
                parameters.progressMode, parameters.treatIrregularActualsAsProgress, parameters.createSyntheticActuals, settingsVM);

            var timeline = partitioned.timeline;
            // At least one period root is needed; an empty periodRoots array throws here before
            // any view is built.
            var firstRoot = timeline.periodRoots.rawArrayUnsafe[0];
            var firstNodePtr = new TimelineNodePtr(timeline, firstRoot.id, TimelineModule.getStartInstant(firstRoot));
            // This one event pointer is the starting position for the timeline state, the Gantt
            // view state and the Gantt row bars, so all three open at the same instant.
            var firstEventPtr = TimelineModule.convertToEventPtr(firstNodePtr);
            var timelineState = createTimelineState(firstEventPtr);

            var structures = partitioned.analyzed.structures.rawArrayUnsafe;
            var networkView = createNetworkViewState(structures);
            // This uses the same predicate that createNetworkViewState uses to pick a structure.
            // The network screen is therefore enabled exactly when that view has a structure to
            // draw.
            bool isNetworkScreenEnabled = structures.Any(StructureHasVisual.Instance.Invoke);

            var ganttView = Gantt.createViewState(appCtx.database, datasetId, partitioned, firstEventPtr);
            var report = Da.Report.Core.compileReport(appCtx.database, cache, datasetId, name, FSharpValueOption<Da.Report.Core.ReportDataVM>.ValueNone, partitioned);
            var activityFind = new Annotations.ActivityFindState(false, false, FSharpValueOption<Annotations.ActivityToFind>.ValueNone);

            var dataset = new Annotations.DatasetModel<Gantt.GanttViewState>(datasetId, name, simulationSettings, unifiedSchedule, partitioned,
                timelineState, cache, report, networkView, ganttView, scheduleElementViews, activityFind);

            // The list box is cleared first so that nodes of an earlier dataset do not stay next
            // to the new ones.
            model.timelineListBox.Clear();
            // The list is built with the sort keys held by the new timeline state, so its order
            // matches what that state reports.
            TimelineModule.addToListBox(model.timelineListBox, TimelineModule.IsCollapsedChoice.None, timelineState.revisionSortKeys, timeline);
            // The bars are computed at the same first event pointer as the Gantt view state, for
            // the same rows.
            model.ganttController.SetRows(ganttView.rows, Gantt.computeRowBars(partitioned, firstEventPtr, ganttView.rows));
            Da.Report.Core.fillTableOfContents(model.reportTableOfContentsListBox, report);

            // Every field is carried over from the old model except three: the modal (NoModal
            // closes the calculation modal), the dataset and the network screen flag. The
            // arguments must stay in the Model constructor's order.
            var newModel = new Model(model.title, model.paneStates, model.ganttColumns, ModalDisplay.NoModal,
                FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>>.NewValueSome(dataset), model.ganttController,
                model.ganttSelectedActivityDetailsController, model.ganttSelectedWbsNodeDetailsController, model.ganttPredecessorsController,
                model.ganttSuccessorsController, model.ganttSlimController, model.ganttScheduleDetailsController, model.timelineListBox,
                model.reportTableOfContentsListBox, model.screen, isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown,
                model.cancellationSessionManager, model.calculationProgressVM, model.newVersion);
            // The first node is selected by a returned command, not directly, so the selection
            // runs against the model that already holds this dataset.
            return Tuple.Create(newModel,
                Elmish.Cmd.OfFunc.result(Msg.NewSelectTimelineNode(FSharpValueOption<TimelineNodeSelection>.NewValueSome(toNodeSelection(firstNodePtr)))));
        }

        /// The timeline of a dataset just analysed: no node selected yet, at the first period's start, revisions sorted by
        /// activity id (ascending) in every group, no node details.
        internal static Annotations.TimelineState createTimelineState(TimelineEventPtr firstEventPtr)
        {
            // One shared tuple fills all thirty group slots, so every group starts with the same
            // ascending activity id order.
            var byId = new ValueTuple<RevisionKey, RevisionKeyDirection>(RevisionKey.ActivityId, RevisionKeyDirection.Ascending);
            var sortKeys = new TimelineModule.RevisionSortKeys(byId, byId, byId, byId, byId, byId, byId, byId, byId, byId,
                byId, byId, byId, byId, byId, byId, byId, byId, byId, byId, byId, byId, byId, byId, byId, byId, byId, byId, byId, byId);
            return new Annotations.TimelineState(FSharpValueOption<TimelineNodePtr>.ValueNone, firstEventPtr, DateTime.MinValue, DateTime.MinValue,
                sortKeys, Annotations.TimelineNodeDetailsModule.noNodeDetails);
        }

        /// The first network view: legend expanded, coloured by WBS, labelled by code, annotations shown (none yet), drawing
        /// the first schedule structure that has a visual (StructureHasVisual, VisualRenderInputs), empty label caches.
        internal static Annotations.NetworkViewState createNetworkViewState(ScheduleStructure.TreeifiedScheduleWithVisual[] structures)
        {
            // FirstOrDefault gives null when no structure has a visual. In that case the view
            // draws empty render inputs under a fresh Guid.
            var withVisual = structures.FirstOrDefault(StructureHasVisual.Instance.Invoke);
            var renderInputs = withVisual != null
                ? VisualRenderInputs.Instance.Invoke(withVisual.visual.Item)
                : new NetworkRenderInputs(Guid.NewGuid(), Array.Empty<VertexData>(), Array.Empty<EdgeStaticData>());
            // The annotation state starts with no pages and an index of -1.
            var annotations = new Annotations.AnnotationState(true, Guid.NewGuid(), Array.Empty<AnnotationPage>(), -1, new Dictionary<int, int>());
            return new Annotations.NetworkViewState(true, ColorsMode.Wbs, LabelsMode.CodeOnly, annotations, renderInputs,
                new Dictionary<ValueTuple<int, int>, string>(), new Dictionary<ValueTuple<int, int, int>, string>());
        }

        /// A colour of the views' palette: the i-th hue (cycling) at a fixed saturation and value.
        internal static Color paletteColor(int i)
        {
            // The double modulo keeps negative indices in range. With 12 hues, i = -1 gives ((-1 %
            // 12) + 12) % 12 = 11, and i = 13 gives 1.
            double hue = Annotations.hues[((i % Annotations.hues.Length) + Annotations.hues.Length) % Annotations.hues.Length];
            const double s = 0.55, v = 0.9;
            // This is HSV to RGB with chroma c = 0.9 * 0.55 = 0.495 and offset m = 0.405. For hue
            // 0 the channels are r = c + m = 0.9 and g = b = m = 0.405, before scaling to 255.
            double c = v * s;
            // x rises or falls linearly across each 60 degree sector of the hue and peaks at c on
            // the sector boundaries.
            double x = c * (1 - Math.Abs((hue / 60.0) % 2 - 1));
            double m = v - c;
            (double r, double g, double b) = hue < 60 ? (c, x, 0.0) : hue < 120 ? (x, c, 0.0) : hue < 180 ? (0.0, c, x)
                : hue < 240 ? (0.0, x, c) : hue < 300 ? (x, 0.0, c) : (c, 0.0, x);
            // Each channel plus m stays between 0.405 and 0.9, so the rounded byte casts cannot
            // overflow.
            return new Color((byte)Math.Round((r + m) * 255), (byte)Math.Round((g + m) * 255), (byte)Math.Round((b + m) * 255));
        }

        /// The views of a dataset's schedule elements: its activities (a phantom "Project Finish" first, then one per
        /// activity), one view per calendar (its first version, a palette colour) and those grouped by name (CalendarGroupFirstProject..CalendarViewName),
        /// the constraint kinds and their colours, the WBS nodes (each coloured as its top-level ancestor) and the months
        /// from the project start to the latest project finish of the simulations (SimulationMaxProjectFinish).
        internal static Annotations.ScheduleElementViews createScheduleElementViews(DelayCalculation.PartitionedDataset partitioned)
        {
            var schedule = partitioned.unified.schedule;
            var network = schedule.revisionData;

            // activities
            int numActivities = network.numActivities;
            // Slot 0 holds the phantom "Project Finish" and activity actId sits at actId + 1, so
            // views has one more entry than there are activities.
            var views = new Types.GlobalActivityView[numActivities + 1];
            views[0] = newActivityView(FSharpValueOption<int>.ValueNone, "", "Project Finish", false);
            for (int actId = 0; actId < numActivities; actId++)
            {
                // The name is indirect: _activityInitialNames gives an index into _strings, not
                // the name itself.
                views[actId + 1] = newActivityView(FSharpValueOption<int>.NewValueSome(actId), network._activityCodes.rawArrayUnsafe[actId],
                    network._strings.rawArrayUnsafe[network._activityInitialNames.rawArrayUnsafe[actId]], true);
            }
            // lookupById is indexed by activity id and has the phantom at the end (index
            // numActivities), which is the reverse of views.
            var lookupById = new Types.GlobalActivityView[numActivities + 1];
            Array.Copy(views, 1, lookupById, 0, numActivities);
            lookupById[numActivities] = views[0];
            var visibleElementIdxs = new List<int>();
            var activityViews = new Annotations.GlobalActivityViews
            {
                views = views,
                lookupById = lookupById,
                visibleElementIdxs = visibleElementIdxs,
                listVisibleSection = new Annotations.QueryListVisibleSection(false, visibleElementIdxs),
            };
            // The section refers back to activityViews, so it can only be attached after the
            // object exists.
            activityViews.sourceSections = new Controls.IListSection[] { new Annotations.ActivityViewsSection { owner = activityViews } };

            // calendars
            var definitions = schedule.Definitions;
            // Each calendar is shown through its first version only, and a calendar with no
            // versions throws here. Its colour comes from its id, so the colour does not depend on
            // array order.
            var calendarViews = definitions.calendars.rawArrayUnsafe
                .Select(calendar => new Types.CalendarView(definitions.versions.rawArrayUnsafe[calendar.versions.rawArrayUnsafe[0]], paletteColor(calendar.id)))
                .ToArray();
            // Calendars with equal names are grouped. Each group is sorted by its versions' first
            // project, the groups are ordered by their first project, and the result is flattened
            // back into a single array.
            var sortedCalendarViews = calendarViews
                .GroupBy(CalendarViewName.Instance.Invoke)
                .Select(group => SortCalendarVersionsByFirstProject.Instance.Invoke(Tuple.Create(group.Key, (IEnumerable<Types.CalendarView>)group)))
                .OrderBy(CalendarGroupFirstProject.Instance.Invoke)
                .SelectMany(group => group)
                .ToArray();

            // constraints
            var constraintViews = new[]
            {
                new Annotations.ActivityConstraintView("As Soon As Possible", Annotations.ActivityConstraintColors.asap),
                new Annotations.ActivityConstraintView("Start On", Annotations.ActivityConstraintColors.startOn),
                new Annotations.ActivityConstraintView("Finish On", Annotations.ActivityConstraintColors.finishOn),
                new Annotations.ActivityConstraintView("Mandatory Start On", Annotations.ActivityConstraintColors.mandatoryStartOn),
                new Annotations.ActivityConstraintView("Mandatory Finish On", Annotations.ActivityConstraintColors.mandatoryFinishOn),
                new Annotations.ActivityConstraintView("Start On Or After", Annotations.ActivityConstraintColors.startOnOrAfter),
                new Annotations.ActivityConstraintView("Finish On Or After", Annotations.ActivityConstraintColors.finishOnOrAfter),
                new Annotations.ActivityConstraintView("Start On Or Before", Annotations.ActivityConstraintColors.startOnOrBefore),
                new Annotations.ActivityConstraintView("Finish On Or Before", Annotations.ActivityConstraintColors.finishOnOrBefore),
                new Annotations.ActivityConstraintView("As Late As Possible", Annotations.ActivityConstraintColors.alap),
            };

            // WBS nodes, children before their parents
            var wbs = schedule.wbs;
            var wbsNodeViews = new WbsTrees.WbsNodeView[wbs.nodes.rawArrayUnsafe.Length];
            int topLevelIdx = 0;
            var colorAncestors = new int[wbsNodeViews.Length];
            var colors = new Color[wbsNodeViews.Length];
            // Preorder visits a parent before its children, so the parent's colour ancestor is set
            // before a child reads it. The root (depth 0) is gray, each depth 1 node takes the
            // next palette colour in visit order, and deeper nodes copy the colour of their depth
            // 1 ancestor.
            foreach (var node in wbsPreorder(wbs.rootNode))
            {
                if (node.depth <= 1)
                {
                    colorAncestors[node.id] = node.id;
                    colors[node.id] = node.depth == 0 ? Helpers.Colors.gray : paletteColor(topLevelIdx++);
                }
                else
                {
                    int ancestor = colorAncestors[node.parent.Item.id];
                    colorAncestors[node.id] = ancestor;
                    colors[node.id] = colors[ancestor];
                }
            }
            // The views are built in postorder because a node's view reads its children's finished
            // views from wbsNodeViews.
            foreach (int wbsNodeId in wbs.postorderedNodes)
            {
                var node = wbs.nodes.rawArrayUnsafe[wbsNodeId];
                var children = ListModule.OfSeq(node.children.Select(child => wbsNodeViews[child.id]));
                wbsNodeViews[wbsNodeId] = new WbsTrees.WbsNodeView(
                    new WbsTrees.WbsNode(node.id, node.depth, wbs.nodeNames.rawArrayUnsafe[node.initialName], colors[node.id], colorAncestors[node.id]),
                    node.code, node.depth == 0, children);
            }

            // months
            var sims = partitioned.simulated.simulations.rawArrayUnsafe;
            DateTime start = schedule.projectStart;
            // The simulation finish is an offset in minutes from the project start, and a negative
            // maximum is clamped to zero. With no simulations the finish equals the start, which
            // still gives one year of months.
            DateTime finish = sims.Length > 0 ? start.AddMinutes(Math.Max(0, sims.Max(SimulationMaxProjectFinish.Instance.Invoke))) : start;
            var timeColorer = createTimeColorer(start, finish);

            return new Annotations.ScheduleElementViews(activityViews, new TypedIndexArray<Types.CalendarView>(calendarViews), constraintViews,
                sortedCalendarViews, new TypedIndexArray<WbsTrees.WbsNodeView>(wbsNodeViews), wbsNodeViews[wbs.rootNode.id], timeColorer);
        }

        /// <summary>
        /// Children are pushed in reverse so that they pop, and are yielded, in their stored order.
        /// </summary>
        static IEnumerable<Types.UnifiedWbsNode> wbsPreorder(Types.UnifiedWbsNode root)
        {
            var stack = new Stack<Types.UnifiedWbsNode>();
            stack.Push(root);
            while (stack.Count > 0)
            {
                var node = stack.Pop();
                yield return node;
                for (int i = node.children.Count - 1; i >= 0; i--)
                    stack.Push(node.children[i]);
            }
        }

        /// <summary>
        /// Every activity view starts gray and gets its own PropertyChanged event source.
        /// </summary>
        static Types.GlobalActivityView newActivityView(FSharpValueOption<int> id, string code, string name, bool exists) =>
            new Types.GlobalActivityView
            {
                id = id,
                code = code,
                name = name,
                exists = exists,
                ev = new Microsoft.FSharp.Control.FSharpEvent<System.ComponentModel.PropertyChangedEventHandler, System.ComponentModel.PropertyChangedEventArgs>(),
                color = Helpers.Colors.gray,
            };

        /// The months of the years from `start` to `finish`, each a palette colour and labelled "MMMM yyyy", and the years
        /// as ranges from their January's colour to their December's.
        internal static Annotations.TimeColorer createTimeColorer(DateTime start, DateTime finish)
        {
            int startYear = start.Year;
            // Both end years are counted and always in whole years from January of the start year.
            // For example, a start year Y and a finish year Y + 2 give three years, which is 36
            // months.
            int numYears = finish.Year - startYear + 1;
            var monthColors = new Color[12 * numYears];
            var monthLabels = new string[12 * numYears];
            for (int mi = 0; mi < monthColors.Length; mi++)
            {
                // Month index mi is 12 * (year - startYear) + (month - 1). Colours come from the
                // cycling palette, so they repeat after every hues.Length months.
                monthColors[mi] = paletteColor(mi);
                // Month names in the label follow the current culture.
                monthLabels[mi] = new DateTime(startYear + mi / 12, mi % 12 + 1, 1).ToString("MMMM yyyy");
            }
            // A year's range runs from its month 0 colour to its month 11 colour in the same month
            // array.
            var yearViews = Enumerable.Range(0, numYears)
                .Select(y => new Annotations.TimeRangeView(monthColors[12 * y], monthColors[12 * y + 11], (startYear + y).ToString()))
                .ToArray();
            return new Annotations.TimeColorer { startYear = startYear, monthColors = monthColors, monthLabels = monthLabels, yearViews = yearViews };
        }
    }
}
