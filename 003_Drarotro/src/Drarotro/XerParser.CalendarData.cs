using System;
using System.Collections.Generic;
using System.Globalization;

namespace Drarotro;

public static partial class XerParser
{
    /// <summary>One node of P6's clndr_data text: (0||NAME(PARAMS)(CHILDREN)).</summary>
    internal sealed class CalendarDataNode
    {
        internal string name;
        internal string parameters;
        internal readonly List<CalendarDataNode> children = new List<CalendarDataNode>();
    }

    static void skipBlanks(string text, ref int pos)
    {
        while (pos < text.Length && (char.IsWhiteSpace(text[pos]) || text[pos] == '\x7f')) pos++;
    }

    static void expect(string text, ref int pos, char c)
    {
        skipBlanks(text, ref pos);
        if (pos >= text.Length || text[pos] != c)
            throw new FormatException($"'{c}' expected at position {pos} of the calendar data");
        pos++;
    }

    static CalendarDataNode parseCalendarDataNode(string text, ref int pos)
    {
        expect(text, ref pos, '(');
        int headerStart = pos;
        while (pos < text.Length && text[pos] != '(') pos++;
        string header = text.Substring(headerStart, pos - headerStart).Trim();
        int bars = header.LastIndexOf("||", StringComparison.Ordinal);
        var node = new CalendarDataNode { name = bars >= 0 ? header.Substring(bars + 2) : header };
        expect(text, ref pos, '(');
        int paramsStart = pos;
        while (pos < text.Length && text[pos] != ')') pos++;
        node.parameters = text.Substring(paramsStart, pos - paramsStart).Trim();
        expect(text, ref pos, ')');
        expect(text, ref pos, '(');
        skipBlanks(text, ref pos);
        while (pos < text.Length && text[pos] == '(')
        {
            node.children.Add(parseCalendarDataNode(text, ref pos));
            skipBlanks(text, ref pos);
        }
        expect(text, ref pos, ')');
        expect(text, ref pos, ')');
        return node;
    }

    static Dictionary<string, string> parseCalendarDataParameters(string parameters)
    {
        var values = new Dictionary<string, string>();
        string[] parts = parameters.Split('|');
        for (int i = 0; i + 1 < parts.Length; i += 2)
            values[parts[i].Trim()] = parts[i + 1].Trim();
        return values;
    }

    static int parseTimeOfDay(string text)
    {
        TimeSpan time = TimeSpan.ParseExact(text, new[] { @"h\:mm", @"hh\:mm" }, CultureInfo.InvariantCulture);
        return (int)time.TotalMinutes;
    }

    /// <summary>The shifts of a day node, in order; a shift that finishes at 00:00 runs to midnight.</summary>
    static WorkShift[] parseShifts(CalendarDataNode day)
    {
        var shifts = new List<WorkShift>();
        foreach (CalendarDataNode shiftNode in day.children)
        {
            Dictionary<string, string> values = parseCalendarDataParameters(shiftNode.parameters);
            int start = parseTimeOfDay(values["s"]);
            int finish = parseTimeOfDay(values["f"]);
            if (finish == 0) finish = 1440;
            shifts.Add(new WorkShift(start, finish));
        }
        shifts.Sort((a, b) => a.StartMinute.CompareTo(b.StartMinute));
        return shifts.ToArray();
    }

    /// <summary>
    /// Reads a calendar's work week (days 1 to 7, Sunday first) and exceptions (days counted from 1899-12-30) from its
    /// clndr_data; the exceptions come sorted by date.
    /// </summary>
    internal static (WorkShift[][], CalendarException[]) parseCalendarData(string clndrData)
    {
        var standardShifts = new WorkShift[7][];
        for (int i = 0; i < 7; i++) standardShifts[i] = new WorkShift[0];
        var exceptions = new List<CalendarException>();
        if (clndrData.Trim().Length == 0)
            return (standardShifts, exceptions.ToArray());
        int pos = 0;
        CalendarDataNode root = parseCalendarDataNode(clndrData, ref pos);
        foreach (CalendarDataNode section in root.children)
        {
            if (section.name == "DaysOfWeek")
            {
                foreach (CalendarDataNode day in section.children)
                {
                    int dayNumber = int.Parse(day.name, CultureInfo.InvariantCulture);
                    standardShifts[dayNumber - 1] = parseShifts(day);
                }
            }
            else if (section.name == "Exceptions")
            {
                foreach (CalendarDataNode exception in section.children)
                {
                    int days = int.Parse(parseCalendarDataParameters(exception.parameters)["d"], CultureInfo.InvariantCulture);
                    exceptions.Add(new CalendarException(Startup.XerParser.BaseDate.AddDays(days), parseShifts(exception)));
                }
            }
        }
        exceptions.Sort((a, b) => a.Date.CompareTo(b.Date));
        return (standardShifts, exceptions.ToArray());
    }
}
