/*
 * Parses schedule project files, recalculates each project's activity dates and stops in the
 * debugger wherever a recalculated start or finish differs from the dates stored in the file.
 * drarotroTest drives this by parsing the project list first and handing a successful result to
 * verifyCalculatedDates. The entry point does something else: it merges schedules from a fixed
 * folder into a single output file, prints a notice naming another startup project and waits for
 * console input. ModalDisplay is a tagged union of six modal states in which only SimpleMessage
 * carries data, and its equality, ordering and hashing are driven by the integer tag and that
 * message. PaneStates bundles five pane states into a record with a folded hash, and
 * CalculationProgressVM exposes calculation progress to bindings through PropertyChanged.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Da.Shared;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Drarotro;

namespace Da
{
  public static partial class Program
  {
    /// <summary>
    /// Expects an Ok result, because ResultValue is read without checking the case, so callers must
    /// test IsError first, as drarotroTest does.
    /// </summary>
    internal static void verifyCalculatedDates(FSharpResult<XerFileProjects,XerParser.ParseProjectInfosError> matchValue,
      Unit unitVar)
    {
      var xerProjects = matchValue.ResultValue;
      // Requests every calculated field and full calendar data, so the stored Start and Finish
      // values read in the inner loop are parsed for comparison.
      var parseOptions = new XerParser.Options(XerParser.CalculatedFieldsToParse.AllCalculatedFields,
        true, XerParser.CalendarMode.FullCalendarData);
      var projects = xerProjects.normalProjects;
      // Only normalProjects are checked, each one parsed and calculated on its own; a failure in
      // one project breaks into the debugger and moves on to the next.
      for (var pi3 = 0; pi3 <= (projects.Length - 1); pi3++)
      {
        var projectInfo = projects[pi3];
        // Runs with no cancellation and without an explicit encoding.
        var matchValue2 = XerParser.ParseSchedule(CancellationToken.None, FSharpValueOption<Encoding>.ValueNone,
          parseOptions, projectInfo);
        if (matchValue2.IsError) { Debugger.Break(); continue; }
        var scheduleOutput = matchValue2.ResultValue;
        // Builds the calculation model from the parsed schedule, and Calculate then yields the
        // StartDates and FinishDates arrays compared below.
        var matchValue3 = Drarotro.Scheduling.CalculationScheduleModule.Create(scheduleOutput.Schedule);
        if (matchValue3.IsError) { Debugger.Break(); continue; }
        var cs = matchValue3.ResultValue;
        var calcDates = cs.Calculate();
        // The bound comes from ActivityCalculatedFields, but the same index is used on Activities,
        // StartDates and FinishDates, so all four arrays must have the same length and order; the
        // | 0 leaves an int unchanged.
        var n = (scheduleOutput.Schedule.ActivityCalculatedFields.rawArrayUnsafe.Length - 1) | 0;
        for (var i = 0; i <= n; i = (i + 1) | 0)
        {
          var activity = scheduleOutput.Schedule.Activities.rawArrayUnsafe[i];
          // WBS summary and level-of-effort activities are skipped, so their dates are never
          // compared.
          if ((activity.ActivityType != ActivityType.WBSSummary) && (activity.ActivityType != ActivityType.LevelOfEffort))
          {
            var ccs2 = scheduleOutput.Schedule.ActivityCalculatedFields.rawArrayUnsafe[i];
            var d = calcDates.StartDates.rawArrayUnsafe[i];
            var d2 = calcDates.FinishDates.rawArrayUnsafe[i];
            // A missing stored date becomes DateTime.MinValue, so if ccs2.Start is ValueNone while
            // the calculation produced a real start date, the two differ and the debugger breaks.
            if (d != UtilFs.ValueOption.getOrElse(DateTime.MinValue, ccs2.Start)) { Debugger.Break(); }
            // Finish is checked separately from Start, so a single activity can break twice.
            if (d2 != UtilFs.ValueOption.getOrElse(DateTime.MinValue, ccs2.Finish)) { Debugger.Break(); }
          }
        }
      }
    }
    /// <summary>
    /// Parses only the project list from the file at xerPath; a parse error breaks into the
    /// debugger and returns without verifying anything, otherwise every normal project's dates are
    /// verified.
    /// </summary>
    public static void drarotroTest(string xerPath)
    {
      var parseResult = XerParser.ParseProjectInfos(FSharpValueOption<Encoding>.ValueNone, xerPath);
      if (parseResult.IsError) { Debugger.Break(); return; }
      verifyCalculatedDates(parseResult, null);
    }
    /// <summary>
    /// Process entry point, where STAThread gives the main thread a single-threaded apartment.
    /// </summary>
    [EntryPoint]
    [STAThread]
    public static int main(string[] argv)
    {
      var encoding = Encoding.UTF8;
      // Merges the schedules found in a fixed input folder into one file under its output
      // subfolder, with merge mode Auto and UTF-8 text, with no cancellation and before the notice
      // below is printed.
      ScheduleMerge.mergeSchedules(CancellationToken.None,
        @"C:\sandbox\problems\missingcolumns\output", @"C:\sandbox\problems\missingcolumns",
        ScheduleMerge.ScheduleMergeOutputMode.SingleFile, ScheduleMerge.ScheduleMergeMode.Auto, encoding);
      Console.WriteLine("The entry point for SDA is now the Da.App project.\n" +
        "Right click on that project in solution explorer and select Set as Startup Project.");
      // Blocks until the console delivers a character, then returns exit code 0.
      var readInt = Console.Read();
      return 0;
    }
    /// <summary>
    /// Tagged union of modal states with tag 0 NoModal, 1 SimpleMessage (carries a string), 2
    /// CalculationProgress, 3 ReportExport, 4 GanttExport and 5 AnalysisOptions; the cases without
    /// data are shared instances, while SimpleMessage is a subclass holding its text.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public class ModalDisplay : IEquatable<ModalDisplay>, IStructuralEquatable, IComparable<ModalDisplay>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Case number fixed at construction, on which every Is* property, comparison, equality check
      /// and hash branches.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;
      /// <summary>
      /// Single shared instance returned by NoModal; the other data-less cases follow the same
      /// pattern with their own tags.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly ModalDisplay _unique_NoModal = new ModalDisplay(0);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static ModalDisplay NoModal
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        [DebuggerNonUserCode]
        get { return _unique_NoModal; }
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsNoModal
      {
        [DebuggerNonUserCode]
        get => Tag == 0;
      }
      /// <summary>
      /// Each call allocates a new SimpleMessage, so two messages with equal text are Equal but are
      /// distinct objects.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      [DebuggerNonUserCode]
      public static ModalDisplay NewSimpleMessage(string item) => new SimpleMessage(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsSimpleMessage
      {
        [DebuggerNonUserCode]
        get => Tag == 1;
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly ModalDisplay _unique_CalculationProgress = new ModalDisplay(2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static ModalDisplay CalculationProgress
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        [DebuggerNonUserCode]
        get { return _unique_CalculationProgress; }
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCalculationProgress
      {
        [DebuggerNonUserCode]
        get => Tag == 2;
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly ModalDisplay _unique_ReportExport = new ModalDisplay(3);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static ModalDisplay ReportExport
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        [DebuggerNonUserCode]
        get { return _unique_ReportExport; }
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsReportExport
      {
        [DebuggerNonUserCode]
        get => Tag == 3;
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly ModalDisplay _unique_GanttExport = new ModalDisplay(4);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static ModalDisplay GanttExport
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
        [DebuggerNonUserCode]
        get { return _unique_GanttExport; }
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsGanttExport
      {
        [DebuggerNonUserCode]
        get => Tag == 4;
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly ModalDisplay _unique_AnalysisOptions = new ModalDisplay(5);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static ModalDisplay AnalysisOptions
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
        [DebuggerNonUserCode]
        get { return _unique_AnalysisOptions; }
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsAnalysisOptions
      {
        [DebuggerNonUserCode]
        get => Tag == 5;
      }
      /// <summary>
      /// Internal, so code outside this assembly obtains cases only through the static properties
      /// and NewSimpleMessage; DynamicDependency keeps the fields, nested types and properties from
      /// being trimmed.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
        DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes |
        DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(ModalDisplay))]
      [DebuggerNonUserCode]
      internal ModalDisplay(int _tag) { this._tag = _tag; }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int Tag
      {
        [DebuggerNonUserCode]
        get => _tag;
      }
      /// <summary>
      /// Supplies the DebuggerDisplay text, using a different %A format string than ToString.
      /// </summary>
      [SpecialName]
      [DebuggerNonUserCode]
      internal object __DebugDisplay()
      {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ModalDisplay, string>,
          Unit, string, string>("%+0.8A")).Invoke(this);
      }
      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ModalDisplay, string>,
          Unit, string, string>("%+A")).Invoke(this);
      }
      /// <summary>
      /// Orders first by tag difference, so CalculationProgress (2) against NoModal (0) returns 2;
      /// with equal tags, SimpleMessage texts are compared ordinally, and every other same-tag pair
      /// returns 0.
      /// </summary>
      public int CompareTo(ModalDisplay obj)
      {
        return this == null ? obj == null ? 0 : -1 :
          obj == null ? 1 : _tag != obj._tag ? _tag - obj._tag :
          Tag == 1 ? string.CompareOrdinal(((SimpleMessage)this).item, ((SimpleMessage)obj).item) : 0;
      }
      /// <summary>
      /// Casts obj to ModalDisplay, so an object of another type throws InvalidCastException, while
      /// a null obj reaches the null branch and returns 1.
      /// </summary>
      public int CompareTo(object obj)
      {
        return CompareTo((ModalDisplay)obj);
      }
      /// <summary>
      /// Gives the same ordering as CompareTo(ModalDisplay), and comp is not consulted.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        var other = (ModalDisplay)obj;
        return this == null ? other == null ? 0 : -1 :
          other == null ? 1 : _tag != other._tag ? _tag - other._tag :
          Tag == 1 ? string.CompareOrdinal(((SimpleMessage)this).item, ((SimpleMessage)other).item) : 0;
      }
      /// <summary>
      /// Data-less cases hash to their tag; a SimpleMessage hashes to -1640531527 + textHash + 64,
      /// where 64 is (1 &lt;&lt; 6) + (1 &gt;&gt; 2), and null text counts as 0.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        return this == null ? 0 : Tag == 1 ? -1640531527 + ((((SimpleMessage)this).item == null ? 0 : 
        ((SimpleMessage)this).item.GetHashCode()) + ((1 << 6) + (1 >> 2))) : _tag;
      }
      public sealed override int GetHashCode()
      {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      /// <summary>
      /// Equal when the tags match and, for SimpleMessage only, the texts are equal under
      /// string.Equals, which also treats two null texts as equal.
      /// </summary>
      public bool Equals(ModalDisplay obj, IEqualityComparer comp)
      {
        return this == null ? obj == null :
        obj != null && _tag == obj._tag &&
        (Tag != 1 || string.Equals(((SimpleMessage)this).item, ((SimpleMessage)obj).item));
      }
      /// <summary>
      /// The as cast yields null for any other type, so such objects compare unequal.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        return this.Equals(obj as ModalDisplay, comp);
      }
      public bool Equals(ModalDisplay obj)
      {
        return this == null ? obj == null :
        obj != null && _tag == obj._tag &&
        (Tag != 1 || string.Equals(((SimpleMessage)this).item, ((SimpleMessage)obj).item));
      }
      public sealed override bool Equals(object obj)
      {
        return this.Equals(obj as ModalDisplay);
      }
      /// <summary>
      /// The only case with a payload, where base(1) fixes its tag, so the casts in comparison and
      /// equality hold whenever Tag is 1.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerTypeProxy(typeof(SimpleMessageProxy))]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public sealed class SimpleMessage : ModalDisplay
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
          DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
          typeof(ModalDisplay))]
        [DebuggerNonUserCode]
        internal SimpleMessage(string item) : base(1) { this.item = item; }
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public string Item
        {
          [DebuggerNonUserCode]
          get => item;
        }
      }
      /// <summary>
      /// Shown by the debugger in place of SimpleMessage, exposing just the Item text.
      /// </summary>
      [SpecialName]
      internal class SimpleMessageProxy
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SimpleMessage _obj;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
          DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
          typeof(ModalDisplay))]
        [DebuggerNonUserCode]
        public SimpleMessageProxy(SimpleMessage obj) { _obj = obj; }
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public string Item
        {
          [DebuggerNonUserCode]
          get => _obj.item;
        }
      }
    }
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class PaneStates : IEquatable<PaneStates>, IStructuralEquatable
    {
      /// <summary>
      /// Five pane states, set only by the constructor and exposed through read-only properties.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ScreenPaneState _gantt;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ScreenPaneState _ganttDetails;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ScreenPaneState _timeline;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ScreenPaneState _timelineDetails;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ScreenPaneState _bottom;
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public ScreenPaneState gantt { [DebuggerNonUserCode] get => _gantt; }
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public ScreenPaneState ganttDetails { [DebuggerNonUserCode] get => _ganttDetails; }
      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public ScreenPaneState timeline { [DebuggerNonUserCode] get => _timeline; }
      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public ScreenPaneState timelineDetails { [DebuggerNonUserCode] get => _timelineDetails; }
      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public ScreenPaneState bottom { [DebuggerNonUserCode] get => _bottom; }
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
        DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(PaneStates))]
      public PaneStates(ScreenPaneState gantt, ScreenPaneState ganttDetails, 
      ScreenPaneState timeline, ScreenPaneState timelineDetails, ScreenPaneState bottom)
      {
        this._gantt = gantt;
        this._ganttDetails = ganttDetails;
        this._timeline = timeline;
        this._timelineDetails = timelineDetails;
        this._bottom = bottom;
      }
      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PaneStates, string>, Unit,
          string, string>("%+A")).Invoke(this);
      }
      /// <summary>
      /// Folds the five hashes from bottom to gantt; hash starts at 0, so the first step gives
      /// -1640531527 + bottomHash, and each later step adds the next field's hash plus (hash
      /// &lt;&lt; 6) + (hash &gt;&gt; 2) of the running value. Every field must be non-null, since
      /// each one's GetHashCode(comp) is called.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this == null) return 0;
        var hash = 0;
        hash = -1640531527 + (_bottom.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (_timelineDetails.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (_timeline.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (_ganttDetails.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (_gantt.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        return hash;
      }
      /// <summary>
      /// Uses the generic equality comparer, so it agrees with the structural hash above.
      /// </summary>
      public sealed override int GetHashCode()
      {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
    }
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public partial class CalculationProgressVM : INotifyPropertyChanged
    {
      internal int numLogicalCores;
      internal string cpuDescription;
      /// <summary>
      /// Event source behind PropertyChanged, which the setters fire through Trigger with the
      /// changed property's name.
      /// </summary>
      internal FSharpEvent<PropertyChangedEventHandler, PropertyChangedEventArgs> ev;
      /// <summary>
      /// Backing values for the progress properties, which UpdateProperties writes through their
      /// setters.
      /// </summary>
      internal int stageNum;
      internal int numStages;
      internal string stageName;
      internal int percentComplete;
      public string StageName
      {
        get => stageName;
        set
        {
          // Raises PropertyChanged only when the text actually changes, using an ordinal,
          // null-tolerant comparison, so repeated identical updates do not notify bindings.
          if (!string.Equals(value, stageName))
          {
            stageName = value;
            ev.Trigger(this, new PropertyChangedEventArgs("StageName"));
          }
        }
      }
      /// <summary>
      /// Copies all four progress values in the order stage number, stage count, stage name,
      /// percent complete; each goes through its property setter, and StageName's setter notifies
      /// only on a change.
      /// </summary>
      public void UpdateProperties(DelayCalculation.CalculationProgress calculationProgress)
      {
        var _ = this;
        _.StageNum = calculationProgress.stageNum;
        _.NumStages = calculationProgress.numStages;
        _.StageName = calculationProgress.stageName;
        _.PercentComplete = calculationProgress.percentComplete;
      }
    }
  }
}
