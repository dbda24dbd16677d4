/*
 * Turns UI commands into Msg values for a schedule viewer. Each handler reads the current Model or
 * dataset model and returns either Msg.NoOp or a message that switches to the Gantt screen,
 * selects a timeline node at an instant, or jumps to an activity. Several handlers resolve a
 * report section to a period index. They use that one index in the period roots, the simulations
 * and the per-period timeline node arrays, so those arrays must stay aligned by period. The
 * instant handlers clamp the requested instant and return NoOp when the result already matches the
 * current selection.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Controls;
using Da.Shared;
using static Da.Report.Core;
using Drarotro.Scheduling;

namespace Da;

public static partial class Program {
    /// <summary>
    /// Built once over an empty int array and shared, so every read of emptyAnnotationPage returns
    /// the same instance instead of allocating a new page.
    /// </summary>
    static readonly AnnotationPage emptyAnnotationPageValue =
        new AnnotationPage(Array.Empty<int>());

    public static AnnotationPage emptyAnnotationPage
        => emptyAnnotationPageValue;

    /// <summary>
    /// matchValue must hold a value, because its Item is read without a check; unitVar carries no
    /// data.
    /// </summary>
    internal static Msg activateActivityWithId(
        Model m,
        Annotations.DatasetModel<Gantt.GanttViewState> d,
        ActivateActivityCommandOptions options,
        FSharpValueOption<int> matchValue,
        Unit unitVar
        ) {
        int activityID = matchValue.Item;

        // On the Network and Gantt screens the activity is targeted in place; any other screen
        // falls through to switching to the Gantt view of the loaded period.
        switch (m.screen.Tag) {
            case Screen.Tags.Network:
                // The element handle comes from d's activity views, looked up by the activity id.
                return Msg.NewSetActivityToFind(
                    FSharpValueOption<ElementHandle>.NewValueSome(
                        d.scheduleElementViews.activityViews.GetActivityElementHandle(FSharpValueOption<int>.NewValueSome(activityID))
                        ),
                    true
                    );
            case Screen.Tags.Gantt:
                return Msg.NewGoToGanttActivity(FSharpValueOption<int>.NewValueSome(activityID), options.focusBehavior);
        }

        // The fallback reads the dataset from the Model rather than from d, and yields NoOp when
        // no dataset is loaded or the loaded section is not a period.
        var matchValue2 = m.dataset;

        if (matchValue2 is not { IsSome: true }) {
            return Msg.NoOp;
        }

        var xopt = matchValue2.Item;
        var section = xopt.reportView.sections.rawArrayUnsafe[xopt.reportView.loadedSection];

        if (section is not LoadedReportSection.Period periodSection) {
            return Msg.NoOp;
        }

        var periodIndex = periodSection.Item;

        // The period index taken from the section picks the matching entries in periodRoots and
        // simulations; the root node is then selected at that simulation's finalTargetFinish.
        var periodRoot = xopt.partitioned.timeline.periodRoots.rawArrayUnsafe[periodIndex];
        var r = xopt.partitioned.simulated.simulations.rawArrayUnsafe[periodIndex];
        var projectedInstant = r.finalTargetFinish;

        // The list holds three messages in this order: show the Gantt screen, select the period
        // root node with TrackCenter, then go to the activity using the caller's focus behaviour.
        return Msg.NewCompoundMsg(
            FSharpList<Msg>.Cons(
                Msg.NewSelectScreen(Screen.Gantt),
                FSharpList<Msg>.Cons(
                    Msg.NewSelectTimelineNode(
                        FSharpValueOption<ValueTuple<FSharpValueOption<int>, bool, int, SuperListBoxSelectionOffsetMode>>.NewValueSome(
                            new ValueTuple<FSharpValueOption<int>, bool, int, SuperListBoxSelectionOffsetMode>(
                                FSharpValueOption<int>.NewValueSome(projectedInstant),
                                false,
                                periodRoot.id,
                                SuperListBoxSelectionOffsetMode.TrackCenter
                                )
                            )
                        ),
                    FSharpList<Msg>.Cons(
                        Msg.NewGoToGanttActivity(FSharpValueOption<int>.NewValueSome(activityID), options.focusBehavior),
                        FSharpList<Msg>.Empty
                        )
                    )
                )
            );
    }

    /// <summary>
    /// Selects the first timeline-instant node of the loaded period at that period's simulated
    /// finalTargetFinish; matchValue must hold a value because Item is read unchecked.
    /// </summary>
    internal static Msg selectProjectFinishOnGantt(
        ForwardPassMode mode,
        FSharpValueOption<Annotations.DatasetModel<Gantt.GanttViewState>> matchValue,
        Unit unitVar
        ) {
        var xopt = matchValue.Item;
        var section = xopt.reportView.sections.rawArrayUnsafe[xopt.reportView.loadedSection];

        if (section is not LoadedReportSection.Period periodSection) {
            return Msg.NoOp;
        }

        var periodIndex = periodSection.Item;

        var nodes = xopt.partitioned.timeline.timelineEventNodesByPeriod.rawArrayUnsafe[periodIndex].all.rawArrayUnsafe;

        // The mode test does not depend on the node, so for any mode other than SDA nothing
        // matches and the method returns NoOp; with SDA the first instant node in the period's all
        // array is chosen.
        var matchIndex = Array.FindIndex(nodes, x =>
            x.nodeType.IsTimelineInstant
            && mode.Tag == ForwardPassMode.Tags.SDA);

        if (matchIndex < 0) {
            return Msg.NoOp;
        }

        var r1 = nodes[matchIndex];

        var r2 = xopt.partitioned.simulated.simulations.rawArrayUnsafe[periodIndex];

        var r3 = r2.finalTargetFinish;

        return Msg.NewCompoundMsg(
            FSharpList<Msg>.Cons(
                Msg.NewSelectScreen(Screen.Gantt),
                FSharpList<Msg>.Cons(
                    Msg.NewSelectTimelineNode(
                        FSharpValueOption<ValueTuple<FSharpValueOption<int>, bool, int, SuperListBoxSelectionOffsetMode>>.NewValueSome(
                            new ValueTuple<FSharpValueOption<int>, bool, int, SuperListBoxSelectionOffsetMode>(
                                FSharpValueOption<int>.NewValueSome(r3),
                                true,
                                r1.id,
                                SuperListBoxSelectionOffsetMode.TrackCenter
                                )
                            )
                        ),
                    FSharpList<Msg>.Empty
                    )
                )
            );
    }

    /// <summary>
    /// param is unboxed as an int section index, so boxing any other type throws
    /// InvalidCastException. Unlike the other period handlers, this one uses the given index rather
    /// than the loaded section.
    /// </summary>
    internal static Msg selectPeriodStartOnGantt(object param, Model m, Unit unitVar) {
        var sectionIndex = (int)param;
        var matchValue = m.dataset;

        if (matchValue is not { IsSome: true }) {
            return Msg.NoOp;
        }

        var xopt = matchValue.Item;
        var section = xopt.reportView.sections.rawArrayUnsafe[sectionIndex];

        if (section is not LoadedReportSection.Period periodSection) {
            return Msg.NoOp;
        }

        var periodIndex = periodSection.Item;

        // Only the first node of the period's revision array is used; an empty array gives NoOp.
        var nodes = xopt.partitioned.timeline.timelineEventNodesByPeriod.rawArrayUnsafe[periodIndex].revision;

        if (nodes.Length == 0) {
            return Msg.NoOp;
        }

        var matchValue2 = nodes[0];
        var matchValue3 = matchValue2.nodeType;

        // That first revision node is expected to be a ScheduleRevisedEvent; any other node type
        // throws.
        if (matchValue3 is TimelineNodeType.ScheduleRevisedEvent scheduleRevisedEvent) {
            var props = scheduleRevisedEvent.Item;

            // The node is selected at its own start instant with TrackCenterSubtree.
            return Msg.NewCompoundMsg(
                FSharpList<Msg>.Cons(
                    Msg.NewSelectScreen(Screen.Gantt),
                    FSharpList<Msg>.Cons(
                        Msg.NewSelectTimelineNode(
                            FSharpValueOption<ValueTuple<FSharpValueOption<int>, bool, int, SuperListBoxSelectionOffsetMode>>.NewValueSome(
                                new ValueTuple<FSharpValueOption<int>, bool, int, SuperListBoxSelectionOffsetMode>(
                                    FSharpValueOption<int>.NewValueSome(TimelineModule.getStartInstant(matchValue2)),
                                    true,
                                    matchValue2.id,
                                    SuperListBoxSelectionOffsetMode.TrackCenterSubtree
                                    )
                                )
                            ),
                        FSharpList<Msg>.Empty
                        )
                    )
                );
        }
        else {
            throw new Exception("impossible");
        }
    }

    /// <summary>
    /// param must be a SetCurrentInstantParameter; the cast throws otherwise.
    /// </summary>
    internal static Msg setCurrentInstant(object param, Annotations.DatasetModel<Gantt.GanttViewState> d, Unit unitVar) {
        var setCurrentInstantParameter = (SetCurrentInstantParameter)param;
        TimelineNode node;
        int limitedInstant;

        var matchValue = d.timelineState.selectedNode;

        // With restrictedToCurrentInterval and a selected node, the node is kept and the instant
        // is clamped to its start and finish. For a node spanning 100 to 200, a request of 250
        // becomes 200 and a request of 50 becomes 100. Otherwise the node is looked up from the
        // requested instant, which is used unclamped.
        if (setCurrentInstantParameter.restrictedToCurrentInterval && matchValue.IsSome) {
            var oldNode = matchValue.Item.Node;

            var newInstant =
                Math.Min(
                    Math.Max(
                        setCurrentInstantParameter.instant,
                        TimelineModule.getStartInstant(oldNode)),
                    TimelineModule.getFinishInstant(oldNode));

            (node, limitedInstant) = (oldNode, newInstant);
        } else {
            (node, limitedInstant) = (getNodeFromCurrentInstant<Gantt.GanttViewState>(d, setCurrentInstantParameter.instant), setCurrentInstantParameter.instant);
        }

        var currentInstant = d.timelineState.selectedNode;

        // Returning NoOp when the node id and dataDate already match avoids sending a redundant
        // selection message.
        if (currentInstant.IsSome) {
            var xopt = currentInstant.Item;

            if (xopt.nodeId == node.id && xopt.dataDate == limitedInstant) {
                return Msg.NoOp;
            }
        }

        return Msg.NewSelectTimelineNode(
            FSharpValueOption<ValueTuple<FSharpValueOption<int>, bool, int, SuperListBoxSelectionOffsetMode>>.NewValueSome(
                new ValueTuple<FSharpValueOption<int>, bool, int, SuperListBoxSelectionOffsetMode>(
                    FSharpValueOption<int>.NewValueSome(limitedInstant),
                    false,
                    node.id,
                    SuperListBoxSelectionOffsetMode.NoViewportTracking
                    )
                )
            );
    }

    /// <summary>
    /// Steps the selected instant one day, hour or minute forward or backward. It clamps the result
    /// to currentInstantBounds, then optionally to the selected node as setCurrentInstant does.
    /// </summary>
    internal static Msg moveCurrentInstant(
        object param,
        Model m,
        Annotations.DatasetModel<Gantt.GanttViewState> d,
        Unit unitVar
        ) {
        var moveCurrentInstantParameter = (MoveCurrentInstantParameter)param;
        TimelineNode node;
        int limitedInstant;

        var t = (moveCurrentInstantParameter.goBackward, moveCurrentInstantParameter.unit);
        DateTime x;

        // goBackward picks the sign of the step; an enum value other than Day, Hour or Minute
        // throws.
        if (t.Item1) {
            switch (t.Item2) {
                case MoveCurrentInstantUnit.Day:
                    x = selectedInstantAsDateTime(d).AddDays(-1.0);
                    break;
                case MoveCurrentInstantUnit.Hour:
                    x = selectedInstantAsDateTime(d).AddHours(-1.0);
                    break;
                case MoveCurrentInstantUnit.Minute:
                    x = selectedInstantAsDateTime(d).AddMinutes(-1.0);
                    break;
                default:
                    throw new Exception("impossible");
            }
        }
        else {
            switch (t.Item2) {
                case MoveCurrentInstantUnit.Day:
                    x = selectedInstantAsDateTime(d).AddDays(1.0);
                    break;
                case MoveCurrentInstantUnit.Hour:
                    x = selectedInstantAsDateTime(d).AddHours(1.0);
                    break;
                case MoveCurrentInstantUnit.Minute:
                    x = selectedInstantAsDateTime(d).AddMinutes(1.0);
                    break;
                default:
                    throw new Exception("impossible");
            }
        }

        var dateTime = x;
        // The stepped DateTime is converted back to an instant relative to projectStart. That
        // conversion can yield negative values, which the clamp below raises to the bounds' Start.
        var instant = Calendars.dateTimeToMinForPotentialNegative(d.unifiedSchedule.projectStart, dateTime);

        var andClampedBounds = currentInstantBounds(d);
        var start = andClampedBounds.Start;
        // Finish is applied first and Start second. With bounds 0 to 1000, a stepped value of 1200
        // becomes 1000 and -30 becomes 0. If Start exceeded Finish, the result would be Start.
        var andClampedInstant = Math.Min((int)andClampedBounds.Finish, instant);
        var num = Math.Max((int)start, andClampedInstant);

        var matchValue2 = d.timelineState.selectedNode;

        // This second clamp into the selected node's interval means that, with restriction on, a
        // step never leaves the current node.
        if (moveCurrentInstantParameter.restrictedToCurrentInterval && matchValue2.IsSome) {
            var oldNode = matchValue2.Item.Node;
            var newInstant = Math.Min(Math.Max(num, TimelineModule.getStartInstant(oldNode)), TimelineModule.getFinishInstant(oldNode));
            (node, limitedInstant) = (oldNode, newInstant);
        }
        else {
            (node, limitedInstant) = (getNodeFromCurrentInstant<Gantt.GanttViewState>(d, num), num);
        }

        var matchValue3 = d.timelineState.selectedNode;

        // This check matches the one in setCurrentInstant: an unchanged node and instant give
        // NoOp. That happens, for example, when a step past a bound clamps back to the current
        // instant.
        if (matchValue3.IsSome) {
            var xopt = matchValue3.Item;

            if (xopt.nodeId == node.id && xopt.dataDate == limitedInstant) {
                return Msg.NoOp;
            }
        }

        return Msg.NewSelectTimelineNode(
            FSharpValueOption<ValueTuple<FSharpValueOption<int>, bool, int, SuperListBoxSelectionOffsetMode>>.NewValueSome(
                new ValueTuple<FSharpValueOption<int>, bool, int, SuperListBoxSelectionOffsetMode>(
                    FSharpValueOption<int>.NewValueSome(limitedInstant),
                    false,
                    node.id,
                    SuperListBoxSelectionOffsetMode.NoViewportTracking
                    )
                )
            );
    }
}
