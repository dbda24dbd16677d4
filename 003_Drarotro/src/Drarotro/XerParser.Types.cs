using System;
using System.IO;
using System.Text;

namespace Drarotro;

/// <summary>The projects of one XER file: those exported with it, and those present only as the other end of relationships.</summary>
public sealed class XerFileProjects
{
    public readonly ProjectInfo[] normalProjects;
    public readonly ProjectInfo[] externalStubProjects;

    public XerFileProjects(ProjectInfo[] normalProjects, ProjectInfo[] externalStubProjects)
    {
        this.normalProjects = normalProjects;
        this.externalStubProjects = externalStubProjects;
    }
}

public static partial class XerParser
{
    /// <summary>Which of the fields P6 calculated (early dates, floats) to read along with the schedule.</summary>
    public enum CalculatedFieldsToParse
    {
        NoCalculatedFields = 0,
        AllCalculatedFields = 1
    }

    /// <summary>How much of the calendars to read: their work weeks and exceptions, or only their names and factors.</summary>
    public enum CalendarMode
    {
        NoCalendarData = 0,
        FullCalendarData = 1
    }

    /// <summary>What <see cref="ParseSchedule"/> reads; resource-dependent activities may be read as task-dependent ones.</summary>
    public sealed class Options
    {
        public readonly CalculatedFieldsToParse calculatedFields;
        public readonly bool convertResourceDependentActivities;
        public readonly CalendarMode calendarMode;

        public Options(CalculatedFieldsToParse calculatedFields, bool convertResourceDependentActivities, CalendarMode calendarMode)
        {
            this.calculatedFields = calculatedFields;
            this.convertResourceDependentActivities = convertResourceDependentActivities;
            this.calendarMode = calendarMode;
        }
    }

    /// <summary>Counts of the P6 features in a schedule that the calculation may not follow.</summary>
    public sealed class AdvancedFeatureStats
    {
        public readonly int NumResourceDependentActivities;

        public AdvancedFeatureStats(int numResourceDependentActivities)
        {
            NumResourceDependentActivities = numResourceDependentActivities;
        }
    }

    public sealed class Output
    {
        public readonly Schedule Schedule;
        public readonly AdvancedFeatureStats AdvancedFeatureStats;

        public Output(Schedule schedule, AdvancedFeatureStats advancedFeatureStats)
        {
            Schedule = schedule;
            AdvancedFeatureStats = advancedFeatureStats;
        }
    }

    public abstract class ParseProjectInfosError
    {
        internal ParseProjectInfosError() { }

        public int Tag => this is Unknown ? 1 : 0;

        public static ParseProjectInfosError NewFileNotFound(FileNotFoundException item) => new FileNotFound(item);

        public static ParseProjectInfosError NewUnknown(Exception item) => new Unknown(item);

        public sealed class FileNotFound : ParseProjectInfosError
        {
            internal readonly FileNotFoundException item;
            internal FileNotFound(FileNotFoundException item) { this.item = item; }
            public FileNotFoundException Item => item;
        }

        public sealed class Unknown : ParseProjectInfosError
        {
            internal readonly Exception item;
            internal Unknown(Exception item) { this.item = item; }
            public Exception Item => item;
        }
    }

    public abstract class ParseScheduleError
    {
        internal ParseScheduleError() { }

        public int Tag => this is FileNotFound ? 0 : this is BadCalendarData ? 1 : 2;

        public static ParseScheduleError NewFileNotFound(FileNotFoundException item) => new FileNotFound(item);

        public static ParseScheduleError NewBadCalendarData(string calendarName, Exception item2) => new BadCalendarData(calendarName, item2);

        public static ParseScheduleError NewUnknown(Exception item) => new Unknown(item);

        public sealed class FileNotFound : ParseScheduleError
        {
            internal readonly FileNotFoundException item;
            internal FileNotFound(FileNotFoundException item) { this.item = item; }
            public FileNotFoundException Item => item;
        }

        /// <summary>The clndr_data of a calendar could not be read.</summary>
        public sealed class BadCalendarData : ParseScheduleError
        {
            public readonly string calendarName;
            internal readonly Exception item2;
            internal BadCalendarData(string calendarName, Exception item2) { this.calendarName = calendarName; this.item2 = item2; }
            public Exception Item2 => item2;
        }

        public sealed class Unknown : ParseScheduleError
        {
            internal readonly Exception item;
            internal Unknown(Exception item) { this.item = item; }
            public Exception Item => item;
        }
    }

    /// <summary>Raised while reading a calendar's clndr_data; becomes <see cref="ParseScheduleError.BadCalendarData"/>.</summary>
    internal sealed class BadCalendarDataException : Exception
    {
        internal readonly string calendarName;

        internal BadCalendarDataException(string calendarName, Exception inner) : base(inner.Message, inner)
        {
            this.calendarName = calendarName;
        }
    }
}
