using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Drarotro
{
  /// <summary>A working period of one day, in minutes from midnight: [start, finish).</summary>
  [Serializable]
  public readonly struct WorkShift
  {
    internal readonly int start;
    internal readonly int finish;

    public int StartMinute => this.start;
    public int FinishMinute => this.finish;

    public WorkShift(int start, int finish)
    {
      this.start = start;
      this.finish = finish;
    }

    public override string ToString() => $"{this.start}-{this.finish}";
  }

  /// <summary>A day of a calendar whose shifts replace the standard shifts of its weekday.</summary>
  [Serializable]
  public sealed class CalendarException
  {
    internal readonly DateTime date;
    internal readonly WorkShift[] shifts;

    public DateTime Date => this.date;
    public WorkShift[] Shifts => this.shifts;
    public bool IsWorkday => this.shifts.Length > 0;

    public CalendarException(DateTime date, WorkShift[] shifts)
    {
      this.date = date;
      this.shifts = shifts;
    }
  }

  [Serializable]
  public sealed class TimeConversionFactors : IEquatable<TimeConversionFactors>, IStructuralEquatable
  {
    internal readonly double HoursPerDayValue;
    internal readonly double HoursPerWeekValue;
    internal readonly double HoursPerMonthValue;
    internal readonly double HoursPerYearValue;

    public double HoursPerDay => this.HoursPerDayValue;
    public double HoursPerWeek => this.HoursPerWeekValue;
    public double HoursPerMonth => this.HoursPerMonthValue;
    public double HoursPerYear => this.HoursPerYearValue;

    public TimeConversionFactors(double hoursPerDay, double hoursPerWeek, double hoursPerMonth, double hoursPerYear)
    {
      this.HoursPerDayValue = hoursPerDay;
      this.HoursPerWeekValue = hoursPerWeek;
      this.HoursPerMonthValue = hoursPerMonth;
      this.HoursPerYearValue = hoursPerYear;
    }

    public bool Equals(TimeConversionFactors obj) => obj != null && App.ConstraintComparers.EqualsConversionFactors(this, obj, null);

    public bool Equals(TimeConversionFactors obj, IEqualityComparer comp) => this.Equals(obj);

    public bool Equals(object obj, IEqualityComparer comp) => this.Equals(obj as TimeConversionFactors);

    public override bool Equals(object obj) => this.Equals(obj as TimeConversionFactors);

    public int GetHashCode(IEqualityComparer comp) => HashCode.Combine(this.HoursPerDayValue, this.HoursPerWeekValue, this.HoursPerMonthValue, this.HoursPerYearValue);

    public override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }

  [Serializable]
  [ReferenceEquality]
  [NoComparison]
  public sealed class Calendar
  {
    internal readonly int CalendarNumber;
    internal readonly CalendarType CalendarTypeValue;
    internal readonly FSharpValueOption<int> BaseCalendarNumber;
    internal readonly bool IsDefaultValue;
    internal readonly string NameText;
    internal readonly TimeConversionFactors ConversionFactorsValue;
    /// <summary>The standard shifts of each day of the week, indexed by <see cref="DayOfWeek"/>.</summary>
    internal readonly WorkShift[][] workShifts;
    /// <summary>The exceptions, sorted by date.</summary>
    internal readonly CalendarException[] exceptions;

    public int Id => this.CalendarNumber;
    public CalendarType CalendarType => this.CalendarTypeValue;
    public FSharpValueOption<int> BaseCalendarId => this.BaseCalendarNumber;
    public bool IsDefault => this.IsDefaultValue;
    public string Name => this.NameText;
    public TimeConversionFactors ConversionFactors => this.ConversionFactorsValue;
    public WorkShift[][] StandardShifts => this.workShifts;
    public CalendarException[] Exceptions => this.exceptions;

    public Calendar(int id, CalendarType calendarType, FSharpValueOption<int> baseCalendarId, bool isDefault, string name, TimeConversionFactors conversionFactors, WorkShift[][] standardShifts, CalendarException[] exceptions)
    {
      this.CalendarNumber = id;
      this.CalendarTypeValue = calendarType;
      this.BaseCalendarNumber = baseCalendarId;
      this.IsDefaultValue = isDefault;
      this.NameText = name;
      this.ConversionFactorsValue = conversionFactors;
      this.workShifts = standardShifts;
      this.exceptions = exceptions;
    }
  }
}
