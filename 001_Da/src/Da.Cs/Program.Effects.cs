/*
 * Turns app-level side effects into Msg values: an online update check, forwarding of timeline and
 * gantt selection events to a dispatch function, startup loading, and restoring saved pane and
 * column layouts. Color helpers map an activity id to a Color through WBS, calendar or constraint
 * tables, taking the tables first and the activity id last. Failures in the update check collapse
 * into Msg.NoOp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.FSharp.Core;
using Da.Shared;
using System.Windows.Controls;
using System.Windows.Media;
using HashDepot;
using static Trees;
using static WbsTrees;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using static FSharp.Control.Tasks.TaskBuilder;
using UtilFs.Collections;
using System.Text.Json.Nodes;
using FSharp.Collections.ParallelSeq;
using UtilFs;
using Drarotro.Scheduling;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using Controls;
using Da.Views;

namespace Da{
  using static Types;
  
  public static partial class Program{

    /// Broadcasts an external message.
    internal static void broadcastExternalMsg(Msg msg){
      externalMsgDispatched.Trigger(msg);
    }

    /// Asks the update service whether a newer version is available.
    internal static async Task<Msg> checkForUpdate(){
      try{
        using(var client = new System.Net.Http.HttpClient()){
          // Sends the current version as "major.minor.patch", and the same string is compared with
          // the reply.
          var version = $"{Types.version.Item1}.{Types.version.Item2}.{Types.version.Item3}";
          var json = await client.GetStringAsync(string.Concat("https://updates.vendor.example/api/v1/version?prod=SDA&version=", version));
          return parseVersionResponse(json, version);
        }
      }
      catch(Exception){
        // Any failure here becomes NoOp, so the update check cannot interrupt the app. That covers
        // network errors, malformed JSON, a non-object body and a non-integer errorCode.
        return Msg.NoOp;
      }
    }

    /// <summary>
    /// Yields NewVersionDetected only when three conditions hold. latestVersion, a recognised beta
    /// flag and errorCode must all be present, errorCode must be 200, and the latest version must
    /// be greater than the current one.
    /// </summary>
    static Msg parseVersionResponse(string json, string version){
      var obj = JsonNode.Parse(json).AsObject();

      string latestVersion = null;
      bool hasLatestVersion = false;
      if(obj.TryGetPropertyValue("latestVersion", out var latestNode)){
        latestVersion = latestNode.AsValue().GetValue<string>();
        hasLatestVersion = true;
      }

      // Accepts the beta flag as the string "yes" or "no", or as a JSON boolean. Any other string
      // leaves it null, so the reply yields NoOp.
      bool? isBeta = null;
      if(obj.TryGetPropertyValue("returnedVersionIsBeta", out var betaNode)){
        if(betaNode.AsValue().TryGetValue<string>(out var betaText)){
          if(string.Equals(betaText, "yes")) isBeta = true;
          else if(string.Equals(betaText, "no")) isBeta = false;
        }
        else if(betaNode.AsValue().TryGetValue<bool>(out var betaFlag)){
          isBeta = betaFlag;
        }
      }

      int? errorCode = null;
      if(obj.TryGetPropertyValue("errorCode", out var errorNode)){
        errorCode = errorNode.AsValue().GetValue<int>();
      }

      if(hasLatestVersion && isBeta.HasValue && errorCode.HasValue){
        // Compares numerically when both strings parse as System.Version, and ordinally otherwise.
        // For example, "1.10.0" is newer than "1.9.0" numerically, but ordinal comparison would
        // rank it older.
        if(errorCode.Value == 200 && (System.Version.TryParse(latestVersion, out var latest) && System.Version.TryParse(version, out var current) ? latest > current : string.CompareOrdinal(latestVersion, version) > 0)){
          return Msg.NewNewVersionDetected(isBeta.Value ? latestVersion + " [BETA]" : latestVersion);
        }
      }
      return Msg.NoOp;
    }

    /// Dispatches the selection changes of the timeline and of the gantt chart.
    internal static void subscribeToSelectionChanges(SuperListBoxController timelineController, GanttController ganttController, FSharpFunc<Msg, Unit> dispatch){
      timelineController.SelectionChanged += source => {
        // Only user-initiated timeline selections are dispatched, and a cleared selection sends
        // nothing.
        if(source == SuperListBoxInteractionSource.User){
          if(timelineController.SelectedId.HasValue){
            dispatch.Invoke(Msg.NewSelectTimelineNode(
              FSharpValueOption<ValueTuple<FSharpValueOption<int>, bool, int, SuperListBoxSelectionOffsetMode>>.NewValueSome(
                new ValueTuple<FSharpValueOption<int>, bool, int, SuperListBoxSelectionOffsetMode>(FSharpValueOption<int>.ValueNone, false, timelineController.SelectedId.Value, SuperListBoxSelectionOffsetMode.NoViewportTracking))));
          }
        }
      };
      // Every gantt row change is forwarded, whatever its source, and a null row id becomes
      // ValueNone.
      ganttController.SelectedRowChanged += selectedRowId => {
        dispatch.Invoke(Msg.NewGanttSelectRow(Microsoft.FSharp.Core.ValueOption.OfNullable(selectedRowId)));
      };
    }

    internal static FSharpValueOption<ScreenPaneState> deserializeScreenPaneState(string str){
      return Serialization.ScreenPaneState.deserialize(str);
    }

    internal static FSharpValueOption<GanttColumn[]> deserializeGanttColumns(string str){
      return Serialization.GanttColumns.deserialize(str);
    }

    /// Loads the app.
    internal static FSharpAsync<Msg> loadApp(Unit x){
      // Starts the startup task, then returns an async that waits for it and yields its Msg.
      return awaitStartupTask(startStartupTask(x));
    }

    internal static Msg errorOccurred(Exception error){
      return Msg.NewErrorOccurred(error);
    }

    internal static bool differsFromColor(Da.Shared.Color firstColor, Da.Shared.Color color){
      return !color.Equals(firstColor, LanguagePrimitives.GenericEqualityComparer);
    }

    internal static Da.Shared.Color chainLinkColor(FSharpFunc<int, Da.Shared.Color> colorSetIdLookup, ChainLink chainLink){
      return colorSetIdLookup.Invoke(chainLink.activityId);
    }

    internal static Da.Shared.Color noColor(int _){
      // Ignores the activity id and returns gray for every activity.
      return Helpers.Colors.gray;
    }

    internal static Da.Shared.Color wbsColor(TypedIndexArray<int> wbsNodeIds, TypedIndexArray<WbsNodeView> wbsNodeViews, int actId){
      // The activity id indexes its WBS node id, which in turn indexes the node view that holds
      // the color.
      int wbsNodeId = wbsNodeIds.rawArrayUnsafe[actId];
      return wbsNodeViews.rawArrayUnsafe[wbsNodeId].node.color;
    }

    internal static Da.Shared.Color calendarColor(TypedIndexArray<ActivityInputs> activities, TypedIndexArray<Types.UnifiedCalendarVersion> calendarVersions, TypedIndexArray<Types.CalendarView> calendarVersionViews, int actId){
      // Resolves the color in three hops: the activity gives a calendar version, that version's
      // calId gives a view index, and the view gives the color.
      int calendarId = activities.rawArrayUnsafe[actId].calendarId;
      int viewIndex = calendarVersions.rawArrayUnsafe[calendarId].calId;
      return calendarVersionViews.rawArrayUnsafe[viewIndex].color;
    }

    internal sealed partial class ConstraintColorLookup : FSharpFunc<int, Da.Shared.Color>{
      /// <summary>
      /// Holds the constraint table, read by activity id. Because the class is an
      /// FSharpFunc&lt;int, Color&gt;, an instance can serve as the lookup passed to
      /// chainLinkColor.
      /// </summary>
      public TypedIndexArray<Drarotro.ActivityConstraint> activityConstraints;
      internal ConstraintColorLookup(TypedIndexArray<Drarotro.ActivityConstraint> activityConstraints){
        this.activityConstraints = activityConstraints;
      }
    }
  }
}
