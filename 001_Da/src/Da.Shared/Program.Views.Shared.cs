// Da.Shared types the Program's views and bindings pass and read: the activate-activity options, the report section
// type, the edge style and a CommandManager command, as their callers use them
// (root Program.cs activateActivityWithId, Da/Program.TimelineBindings.cs ActivateActivity, ...), lean, in the style of Da.Shared.
using System;
using Microsoft.FSharp.Core;

namespace Da.Shared
{
    /// <summary>The parameter of the views' ActivateActivityCommand: the activity to activate (by index) and how the
    /// Gantt focuses on it.</summary>
    [Serializable]
    public sealed class ActivateActivityCommandOptions
    {
        /// <summary>
        /// Left unset, this holds the struct's default, which is ValueNone, so no activity is
        /// named.
        /// </summary>
        public FSharpValueOption<int> actId { get; set; }
        /// <summary>
        /// Defaults to ScrollToRow, so options built without setting it only scroll and never zoom.
        /// </summary>
        public ActivityFocusBehavior focusBehavior { get; set; } = ActivityFocusBehavior.ScrollToRow;
    }
}

namespace Da.Shared
{
    /// <summary>The kind of the report section shown (Da/Program.TimelineBindings.cs GetReportSectionType, the dataset bindings'
    /// "ReportSectionType"): the summary or a period's section.</summary>
    [Serializable]
    public sealed class ReportSectionType : IEquatable<ReportSectionType>
    {
        public static class Tags
        {
            public const int Summary = 0;
            public const int Period = 1;
        }

        /// <summary>
        /// Private, so Summary and Period are the only instances, and they are compared by tag.
        /// </summary>
        ReportSectionType(int tag) { Tag = tag; }

        public int Tag { get; }

        public static ReportSectionType Summary { get; } = new(Tags.Summary);
        public static ReportSectionType Period { get; } = new(Tags.Period);

        public bool IsSummary => Tag == Tags.Summary;
        public bool IsPeriod => Tag == Tags.Period;

        public bool Equals(ReportSectionType other) => other is not null && Tag == other.Tag;
        public override bool Equals(object obj) => Equals(obj as ReportSectionType);
        public override int GetHashCode() => Tag;
        /// <summary>
        /// Any tag other than Period prints "Summary". With the private constructor, only the two
        /// tags can occur.
        /// </summary>
        public override string ToString() => IsPeriod ? "Period" : "Summary";
    }

    /// <summary>How an edge of the drawn network is styled (Da/Program_Functions.cs StructureChangeApplier keeps one per
    /// edge, beside the edges' visibility): a normal or a critical edge.</summary>
    public enum EdgeStyle
    {
        Normal,
        Critical
    }

    /// <summary>A command of the views whose CanExecute WPF asks again whenever its CommandManager suggests it (the
    /// Gantt's collapse/expand all and switch-schedule commands the dataset bindings expose).</summary>
    public sealed class CommandManagerCommand : System.Windows.Input.ICommand
    {
        readonly Action<object> execute;
        readonly Func<object, bool> canExecute;

        public CommandManagerCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            // The event is forwarded to CommandManager.RequerySuggested, so WPF decides when
            // CanExecute is asked again. This class never raises it itself.
            add { System.Windows.Input.CommandManager.RequerySuggested += value; }
            remove { System.Windows.Input.CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// A null canExecute makes the command always executable.
        /// </summary>
        public bool CanExecute(object parameter) => canExecute == null || canExecute(parameter);

        /// <summary>
        /// execute is not checked for null, so it must be supplied. The parameter is handed on as
        /// passed.
        /// </summary>
        public void Execute(object parameter) => execute(parameter);
    }
}
