// The calendar a ProcessedCalendar was built from, for the report's revision tables (Da's ReportUtils compares the
// shifts and exceptions of a calendar's versions before and after an edit).
namespace Drarotro.Scheduling
{
  public static partial class Calendars
  {
    public partial class ProcessedCalendar
    {
      public Calendar SourceCalendar => calendar;
    }
  }
}
