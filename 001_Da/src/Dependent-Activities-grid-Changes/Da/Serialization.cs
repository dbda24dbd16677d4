/*
 * Converts settings values to and from stored text and binary forms. Enum-like modes map to fixed
 * phrases, Gantt column layouts are parsed from a versioned, space-separated token list, and pane
 * states round-trip through a "length state" pair. Each deserialize returns ValueNone for text it
 * does not recognize, so callers can fall back to a default, though some paths throw: serializing
 * an unlisted chart mode, or a Gantt string with a version other than 1. Each
 * serialize/deserialize pair must use the same literal strings, or saved values stop
 * round-tripping. writeDateTimeValueOption writes exactly one Int64 per option and uses -1 for no
 * value.
 */
namespace Da {
[Microsoft.FSharp.Core.CompilationMappingAttribute((Microsoft.FSharp.Core.SourceConstructFlags)7)]
public static partial class Serialization
{
    /// <summary>
    /// Writes one Int64: the DateTime's Ticks for ValueSome, or -1 for ValueNone. DateTime.Ticks is
    /// never negative, so -1 cannot be confused with a real date. Only the ticks are written and
    /// DateTimeKind is not, so a reader gets back the instant's tick count only.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 1, 1 })]
    public static void writeDateTimeValueOption(System.IO.BinaryWriter @this, Microsoft.FSharp.Core.FSharpValueOption<System.DateTime> value)
    {
        // The ValueNone branch is empty on purpose: control leaves the if and reaches the -1 write
        // at the end.
        if (value.Tag == 0 /* ValueNone */)
        {
        }
        else
        {
            System.DateTime item = value.Item;
            @this.Write(item.Ticks);
            // Returning here keeps the -1 marker from being written after the ticks, which would
            // put two Int64 values in the stream for one option.
            return;
        }
        @this.Write(-1L);
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute((Microsoft.FSharp.Core.SourceConstructFlags)7)]
    public static class ActivityProgressMode
    {
        /// <summary>
        /// Checks only the two reduction cases. Every other case, AllRDChanges included, falls
        /// through to "all RD changes".
        /// </summary>
        public static string serialize(Da.Simulation.ActivityProgressMode mode)
        {
            if (mode.IsRDReductions) {
                return "RD reductions";
            }
            if (mode.IsCappedRDReductions) {
                return "capped RD reductions";
            }
            return "all RD changes";
        }

        /// <summary>
        /// Matching is exact and ordinal, so "RD Reductions" or a trailing space gives ValueNone. A
        /// null string matches nothing and also gives ValueNone.
        /// </summary>
        public static Microsoft.FSharp.Core.FSharpValueOption<Da.Simulation.ActivityProgressMode> deserialize(string str)
        {
            if (string.Equals(str, "all RD changes"))
            {
                return Microsoft.FSharp.Core.FSharpValueOption<Da.Simulation.ActivityProgressMode>.NewValueSome(
                    Da.Simulation.ActivityProgressMode.AllRDChanges);
            }
            if (string.Equals(str, "RD reductions"))
            {
                return Microsoft.FSharp.Core.FSharpValueOption<Da.Simulation.ActivityProgressMode>.NewValueSome(
                    Da.Simulation.ActivityProgressMode.RDReductions);
            }
            if (string.Equals(str, "capped RD reductions"))
            {
                return Microsoft.FSharp.Core.FSharpValueOption<Da.Simulation.ActivityProgressMode>.NewValueSome(
                    Da.Simulation.ActivityProgressMode.CappedRDReductions);
            }
            return Microsoft.FSharp.Core.FSharpValueOption<Da.Simulation.ActivityProgressMode>.ValueNone;
        }
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute((Microsoft.FSharp.Core.SourceConstructFlags)7)]
    public static class CurCumChartXAxisMode
    {
        /// <summary>
        /// Unlike ActivityProgressMode.serialize, there is no fallback here: a value that is none
        /// of the three listed modes throws instead of producing text.
        /// </summary>
        public static string serialize(Da.Shared.CurCumChartXAxisMode field)
        {
            if (field == Da.Shared.CurCumChartXAxisMode.NoLabels) {
                return "no labels";
            }
            if (field == Da.Shared.CurCumChartXAxisMode.PeriodLabels) {
                return "period labels";
            }
            if (field == Da.Shared.CurCumChartXAxisMode.DateTicks) {
                return "date ticks";
            }
            throw new System.Exception("not valid mode");
        }

        /// <summary>
        /// Accepts only the exact phrases that serialize produces. Any other text, including null,
        /// gives ValueNone.
        /// </summary>
        public static Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.CurCumChartXAxisMode> deserialize(string str)
        {
            if (string.Equals(str, "no labels"))
            {
                return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.CurCumChartXAxisMode>.NewValueSome(
                    Da.Shared.CurCumChartXAxisMode.NoLabels);
            }
            if (string.Equals(str, "period labels"))
            {
                return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.CurCumChartXAxisMode>.NewValueSome(
                    Da.Shared.CurCumChartXAxisMode.PeriodLabels);
            }
            if (string.Equals(str, "date ticks"))
            {
                return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.CurCumChartXAxisMode>.NewValueSome(
                    Da.Shared.CurCumChartXAxisMode.DateTicks);
            }
            return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.CurCumChartXAxisMode>.ValueNone;
        }
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute((Microsoft.FSharp.Core.SourceConstructFlags)7)]
    public static class CurCumChartSeriesMode
    {
        /// <summary>
        /// A value other than Simple or Sawtooth throws, so this pair stays in step with
        /// deserialize below.
        /// </summary>
        public static string serialize(Da.Shared.CurCumChartSeriesMode field)
        {
            if (field == Da.Shared.CurCumChartSeriesMode.Simple) {
                return "simple";
            }
            if (field == Da.Shared.CurCumChartSeriesMode.Sawtooth) {
                return "sawtooth";
            }
            throw new System.Exception("not valid mode");
        }

        public static Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.CurCumChartSeriesMode> deserialize(string str)
        {
            if (string.Equals(str, "simple"))
            {
                return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.CurCumChartSeriesMode>.NewValueSome(
                    Da.Shared.CurCumChartSeriesMode.Simple);
            }
            if (string.Equals(str, "sawtooth"))
            {
                return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.CurCumChartSeriesMode>.NewValueSome(
                    Da.Shared.CurCumChartSeriesMode.Sawtooth);
            }
            return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.CurCumChartSeriesMode>.ValueNone;
        }
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute((Microsoft.FSharp.Core.SourceConstructFlags)7)]
    public static class ActivitySortField
    {
        /// <summary>
        /// The stored phrases use the shortened form "rem". Renaming them changes what is
        /// persisted, and values saved earlier would then deserialize to ValueNone. Any case not
        /// tested here, ActivityId included, becomes "activity id".
        /// </summary>
        public static string serialize(Da.Shared.ActivitySortField field)
        {
            if (field.IsTopoOrdinal) {
                return "topo ordinal";
            }
            if (field.IsRemainingEarlyStart) {
                return "rem early start";
            }
            if (field.IsRemainingEarlyFinish) {
                return "rem early finish";
            }
            return "activity id";
        }

        /// <summary>
        /// Inverse of serialize: each of the four phrases maps back to its case, and any other text
        /// gives ValueNone.
        /// </summary>
        public static Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.ActivitySortField> deserialize(string str)
        {
            if (string.Equals(str, "activity id"))
            {
                return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.ActivitySortField>.NewValueSome(
                    Da.Shared.ActivitySortField.ActivityId);
            }
            if (string.Equals(str, "topo ordinal"))
            {
                return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.ActivitySortField>.NewValueSome(
                    Da.Shared.ActivitySortField.TopoOrdinal);
            }
            if (string.Equals(str, "rem early start"))
            {
                return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.ActivitySortField>.NewValueSome(
                    Da.Shared.ActivitySortField.RemainingEarlyStart);
            }
            if (string.Equals(str, "rem early finish"))
            {
                return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.ActivitySortField>.NewValueSome(
                    Da.Shared.ActivitySortField.RemainingEarlyFinish);
            }
            return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.ActivitySortField>.ValueNone;
        }
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute((Microsoft.FSharp.Core.SourceConstructFlags)7)]
    public static class Bool
    {
        /// <summary>
        /// Accepts only lowercase "true" and "false". "True", which is what bool.ToString produces,
        /// gives ValueNone.
        /// </summary>
        public static Microsoft.FSharp.Core.FSharpValueOption<bool> deserialize(string str)
        {
            if (string.Equals(str, "true"))
            {
                return Microsoft.FSharp.Core.FSharpValueOption<bool>.NewValueSome(true);
            }
            if (string.Equals(str, "false"))
            {
                return Microsoft.FSharp.Core.FSharpValueOption<bool>.NewValueSome(false);
            }
            return Microsoft.FSharp.Core.FSharpValueOption<bool>.ValueNone;
        }
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute((Microsoft.FSharp.Core.SourceConstructFlags)7)]
    public static partial class GanttColumns
    {
        /// <summary>
        /// These numbers are the stored column codes, and deserializeKind must mirror them exactly.
        /// A kind not listed gets -1, which deserializeKind rejects, so a saved layout containing
        /// such a column would fail to load as a whole.
        /// </summary>
        internal static int serializeKind(Da.Shared.GanttColumnKind kind)
        {
            switch (kind)
            {
                case Da.Shared.GanttColumnKind.Pie: {
                    return 0;
                }

                case Da.Shared.GanttColumnKind.Dot: {
                    return 1;
                }

                case Da.Shared.GanttColumnKind.OrdinalText: {
                    return 2;
                }

                case Da.Shared.GanttColumnKind.Id: {
                    return 3;
                }

                case Da.Shared.GanttColumnKind.Name: {
                    return 4;
                }

                case Da.Shared.GanttColumnKind.Early: {
                    return 5;
                }

                case Da.Shared.GanttColumnKind.Late: {
                    return 6;
                }

                case Da.Shared.GanttColumnKind.TotalFloat: {
                    return 7;
                }

                case Da.Shared.GanttColumnKind.FreeFloat: {
                    return 8;
                }

                case Da.Shared.GanttColumnKind.DurationBar: {
                    return 9;
                }

                default: {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Inverse of serializeKind. Any number outside 0–9 gives ValueNone, and deserialize then
        /// treats the whole string as failed.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.GanttColumnKind> deserializeKind(
            int number)
        {
            switch (number)
            {
                case 0: {
                    return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.GanttColumnKind>.NewValueSome(
                        Da.Shared.GanttColumnKind.Pie);
                }

                case 1: {
                    return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.GanttColumnKind>.NewValueSome(
                        Da.Shared.GanttColumnKind.Dot);
                }

                case 2: {
                    return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.GanttColumnKind>.NewValueSome(
                        Da.Shared.GanttColumnKind.OrdinalText);
                }

                case 3: {
                    return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.GanttColumnKind>.NewValueSome(
                        Da.Shared.GanttColumnKind.Id);
                }

                case 4: {
                    return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.GanttColumnKind>.NewValueSome(
                        Da.Shared.GanttColumnKind.Name);
                }

                case 5: {
                    return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.GanttColumnKind>.NewValueSome(
                        Da.Shared.GanttColumnKind.Early);
                }

                case 6: {
                    return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.GanttColumnKind>.NewValueSome(
                        Da.Shared.GanttColumnKind.Late);
                }

                case 7: {
                    return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.GanttColumnKind>.NewValueSome(
                        Da.Shared.GanttColumnKind.TotalFloat);
                }

                case 8: {
                    return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.GanttColumnKind>.NewValueSome(
                        Da.Shared.GanttColumnKind.FreeFloat);
                }

                case 9: {
                    return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.GanttColumnKind>.NewValueSome(
                        Da.Shared.GanttColumnKind.DurationBar);
                }
            }
            return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.GanttColumnKind>.ValueNone;
        }

        /// <summary>
        /// Expects "V&lt;version&gt; " followed by tokens "&lt;kind&gt;,&lt;width&gt;,&lt;r|d&gt;"
        /// separated by single spaces. For example, "V1 3,d,d 4,120.5,r" gives an Id column with a
        /// null width and false, then a Name column with width 120.5 and true, where the width is
        /// read by double.TryParse under the current culture. "V1 " gives ValueSome of an empty
        /// array.
        /// </summary>
        public static Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.GanttColumn[]> deserialize(
            string str)
        {
            System.ReadOnlySpan<char> span = System.MemoryExtensions.AsSpan(str);
            // A string without a leading 'V', including an empty one, is rejected before anything
            // else is read.
            if (!System.MemoryExtensions.StartsWith(span, "V")) {
                return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.GanttColumn[]>.ValueNone;
            }
            int spaceIdx = System.MemoryExtensions.IndexOf(span, ' ');
            // A result of -1 (no space at all) or 1 ("V " with no digits) is rejected. Even an
            // empty layout therefore needs a space after the version, as in "V1 ".
            if (spaceIdx < 2) {
                return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.GanttColumn[]>.ValueNone;
            }
            int version;
            // The version is the text between 'V' and the first space, so "V12 ..." reads 12.
            if (!int.TryParse(span.Slice(1, spaceIdx - 1), out version)) {
                return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.GanttColumn[]>.ValueNone;
            }
            int currentVersion = 1;
            // A well-formed header with another version, such as "V2 ...", throws instead of
            // returning ValueNone, so callers must be ready for an exception as well as a None.
            if (currentVersion != version) {
                throw new System.Exception("version mismatch!");
            }
            span = span.Slice(spaceIdx + 1);
            System.Collections.Generic.List<Da.Shared.GanttColumn> columns =
                new System.Collections.Generic.List<Da.Shared.GanttColumn>();
            // Once set, the flag is never cleared. The loop still consumes the remaining tokens,
            // but no partial list is returned.
            bool failed = false;
            // Each pass consumes one token up to the next space. A single trailing space ends the
            // loop cleanly, because the rest is empty. Two spaces in a row produce an empty token,
            // which has no comma and marks the parse as failed.
            while (span.Length > 0) {
                int nextSpaceIdx = System.MemoryExtensions.IndexOf(span, ' ');
                System.ReadOnlySpan<char> tokenSpan;
                if (nextSpaceIdx < 0) {
                    tokenSpan = span;
                }
                else {
                    tokenSpan = span.Slice(0, nextSpaceIdx);
                }
                System.ReadOnlySpan<char> token = tokenSpan;
                System.ReadOnlySpan<char> rest;
                if (nextSpaceIdx < 0) {
                    rest = System.ReadOnlySpan<char>.Empty;
                }
                else {
                    rest = span.Slice(nextSpaceIdx + 1);
                }
                // The span is advanced before the token is checked, so a bad token cannot make the
                // loop spin on the same text.
                span = rest;
                int firstCommaIdx = System.MemoryExtensions.IndexOf(token, ',');
                if (firstCommaIdx < 0) {
                    failed = true;
                }
                else {
                    int number = 0;
                    if (!int.TryParse(token.Slice(0, firstCommaIdx), out number)) {
                        failed = true;
                    }
                    else {
                        Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.GanttColumnKind> kindOption =
                            GanttColumns.deserializeKind(number);
                        if (kindOption.Tag != 1 /* ValueSome */) {
                            failed = true;
                        }
                        else {
                            Da.Shared.GanttColumnKind kind = kindOption.Item;
                            // Drops the kind code and its comma, leaving "<width>,<flag>".
                            token = token.Slice(firstCommaIdx + 1);
                            int secondCommaIdx = System.MemoryExtensions.IndexOf(token, ',');
                            if (secondCommaIdx < 0) {
                                failed = true;
                            }
                            else {
                                Microsoft.FSharp.Core.FSharpValueOption<System.Nullable<double>>
                                    widthOption;
                                System.ReadOnlySpan<char> widthText =
                                    token.Slice(0, secondCommaIdx);
                                Microsoft.FSharp.Core.FSharpValueOption<System.Nullable<double>>
                                    parsedWidth;
                                // "d" means no explicit width and becomes ValueSome(null). This
                                // keeps it distinct from unparsable width text, which becomes
                                // ValueNone and fails the parse.
                                if (System.MemoryExtensions.Equals(
                                    widthText, "d", System.StringComparison.Ordinal)) {
                                    System.Nullable<double> defaultWidth = new System.Nullable<double>();
                                    parsedWidth = Microsoft.FSharp.Core.FSharpValueOption<System.Nullable<double>>
                                        .NewValueSome(defaultWidth);
                                }
                                else {
                                    double width = 0.0;
                                    if (double.TryParse(widthText, out width)) {
                                        parsedWidth = Microsoft.FSharp.Core.FSharpValueOption<System
                                            .Nullable<double>>.NewValueSome(
                                                new System.Nullable<double>(width));
                                    }
                                    else {
                                        parsedWidth = Microsoft.FSharp.Core.FSharpValueOption<System
                                            .Nullable<double>>
                                            .ValueNone;
                                    }
                                }
                                widthOption =
                                    parsedWidth;
                                if (widthOption.Tag != 1 /* ValueSome */) {
                                    failed = true;
                                }
                                else {
                                    System.Nullable<double> columnWidth = widthOption.Item;
                                    // The flag is everything after the second comma. A token like
                                    // "3,d,d,x" leaves "d,x", which matches neither "r" nor "d"
                                    // and fails the parse.
                                    token = token.Slice(secondCommaIdx + 1);
                                    // "r" passes true and "d" passes false as the GanttColumn's
                                    // third argument. Any other text is rejected.
                                    if (System.MemoryExtensions.Equals(
                                        token, "r", System.StringComparison.Ordinal)) {
                                        columns.Add(
                                            new Da.Shared.GanttColumn(kind, columnWidth, true));
                                    }
                                    else {
                                        if (System.MemoryExtensions.Equals(
                                            token, "d", System.StringComparison.Ordinal)) {
                                            columns.Add(
                                                new Da.Shared.GanttColumn(kind, columnWidth, false));
                                        }
                                        else {
                                            failed = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // A single bad token discards the whole layout, so callers get either every column or
            // ValueNone.
            if (failed) {
                return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.GanttColumn[]>.ValueNone;
            }
            return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.GanttColumn[]>.NewValueSome(
                columns.ToArray());
        }
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute((Microsoft.FSharp.Core.SourceConstructFlags)7)]
    public static partial class ScreenPaneState
    {
        /// <summary>
        /// Produces "&lt;length&gt; &lt;collapsed|expanded&gt;", for example "default collapsed"
        /// for a null length. "N0" rounds to a whole number and adds current-culture group
        /// separators, so in en-US 1234.6 becomes "1,235". The fraction is lost on the way back.
        /// </summary>
        public static string serialize(Da.Shared.ScreenPaneState state)
        {
            System.Nullable<double> uncollapsedLength = state.uncollapsedLength;
            string lengthText;
            if (uncollapsedLength != null) {
                double length = uncollapsedLength.GetValueOrDefault();
                lengthText = length.ToString("N0");
            }
            else {
                lengthText = "default";
            }
            // parseLengthAndState splits at one given space index, so the state word must follow
            // exactly one separator.
            string separator = " ";
            string stateText;
            if (state.isCollapsed) {
                stateText = "collapsed";
            }
            else {
                stateText = "expanded";
            }
            return lengthText + separator + stateText;
        }

        /// <summary>
        /// The caller supplies the index of the space that separates the length from the state. str
        /// must be non-null and spaceIdx must lie within it, or Slice throws. For example, "default
        /// collapsed" with spaceIdx 7 gives a null length, collapsed. With a space at the last
        /// index, the state text is empty and the result is ValueNone.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.ScreenPaneState> parseLengthAndState(
            string str,
            int spaceIdx,
            Microsoft.FSharp.Core.Unit unitVar)
        {
            System.ReadOnlySpan<char> span = System.MemoryExtensions.AsSpan(str);
            System.ReadOnlySpan<char> lengthSpan = span.Slice(0, spaceIdx);
            Microsoft.FSharp.Core.FSharpValueOption<System.Nullable<double>> lengthOption;
            Microsoft.FSharp.Core.FSharpValueOption<System.Nullable<double>> parsedLength;
            // "default" stands for a null length. Other text is parsed by double.TryParse, whose
            // default styles accept group separators, so "1,235" written by serialize reads back
            // as 1235 under the same culture.
            if (System.MemoryExtensions.Equals(
                lengthSpan, "default", System.StringComparison.Ordinal)) {
                System.Nullable<double> defaultLength = new System.Nullable<double>();
                parsedLength = Microsoft.FSharp.Core.FSharpValueOption<System.Nullable<double>>.NewValueSome(
                    defaultLength);
            }
            else {
                double length = 0.0;
                if (double.TryParse(lengthSpan, out length)) {
                    parsedLength = Microsoft.FSharp.Core.FSharpValueOption<System.Nullable<double>>.NewValueSome(
                        new System.Nullable<double>(length));
                }
                else {
                    parsedLength = Microsoft.FSharp.Core.FSharpValueOption<System.Nullable<double>>.ValueNone;
                }
            }
            lengthOption = parsedLength;
            System.ReadOnlySpan<char> fullSpan = System.MemoryExtensions.AsSpan(str);
            // The state text runs from just after the space to the end of the string. A second
            // space or any trailing text makes it match neither word.
            System.ReadOnlySpan<char> stateSpan = fullSpan.Slice(
                spaceIdx + 1,
                str.Length - spaceIdx - 1);
            Microsoft.FSharp.Core.FSharpValueOption<bool> parsedCollapsed;
            if (System.MemoryExtensions.Equals(
                stateSpan, "collapsed", System.StringComparison.Ordinal)) {
                parsedCollapsed = Microsoft.FSharp.Core.FSharpValueOption<bool>.NewValueSome(true);
            }
            else {
                if (System.MemoryExtensions.Equals(
                    stateSpan, "expanded", System.StringComparison.Ordinal)) {
                    parsedCollapsed = Microsoft.FSharp.Core.FSharpValueOption<bool>.NewValueSome(false);
                }
                else {
                    parsedCollapsed = Microsoft.FSharp.Core.FSharpValueOption<bool>.ValueNone;
                }
            }
            Microsoft.FSharp.Core.FSharpValueOption<bool> collapsedOption =
                parsedCollapsed;
            // Both parts must be ValueSome to build a state. If either the length or the state
            // word fails, the result is ValueNone.
            System.ValueTuple<Microsoft.FSharp.Core.FSharpValueOption<System.Nullable<double>>,
                Microsoft.FSharp.Core.FSharpValueOption<bool>> parsed = new System.ValueTuple<
                    Microsoft.FSharp.Core.FSharpValueOption<System.Nullable<double>>,
                Microsoft.FSharp.Core.FSharpValueOption<bool>>(lengthOption, collapsedOption);
            Microsoft.FSharp.Core.FSharpValueOption<System.Nullable<double>> lengthResult =
                parsed.Item1;
            if (lengthResult.Tag == 1 /* ValueSome */) {
                Microsoft.FSharp.Core.FSharpValueOption<bool> collapsedResult = parsed.Item2;
                if (collapsedResult.Tag == 1 /* ValueSome */) {
                    System.Nullable<double> uncollapsedLength =
                        lengthResult.Item;
                    bool isCollapsed = collapsedResult.Item;
                    return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.ScreenPaneState>.NewValueSome(
                        new Da.Shared.ScreenPaneState(uncollapsedLength, isCollapsed));
                }
            }
            return Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.ScreenPaneState>.ValueNone;
        }
    }
}
}
