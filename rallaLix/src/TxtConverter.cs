/*
 * Converts model values to the strings shown in text boxes and back. The From methods render null
 * as an empty string and show dates in the current culture's short date format. The To methods
 * parse with int.Parse and DateTime.Parse under the current culture, so a FormatException or
 * OverflowException reaches the binding as a validation error. Parsed dates lose their time part.
 */
namespace MellaRa.RallaLix
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Text forms of the model values. The To* methods throw on bad text, since the bindings
    /// validate by exception. Blank text stands for null.
    /// </summary>
    public static class TxtConverter
    {
        private const string DateSeparator = "; ";

        public static string FromInt(int value)
        {
            return value.ToString();
        }

        public static string FromNullableInt(int? value)
        {
            return value == null ? "" : value.Value.ToString();
        }

        public static int ToInt(string text)
        {
            // Unlike ToNullableInt, blank text throws here as well.
            return int.Parse(text);
        }

        public static int? ToNullableInt(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            return int.Parse(text);
        }

        public static string FromNullableDate(DateTime? value)
        {
            return value == null ? "" : value.Value.ToShortDateString();
        }

        public static DateTime? ToNullableDate(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            // .Date drops any time of day that was typed in, so the stored value is always
            // midnight.
            return DateTime.Parse(text).Date;
        }

        public static string FromString(string value)
        {
            return value ?? "";
        }

        public static string ToString(string text)
        {
            // Only null and empty text give null. Text of spaces alone is kept as given, unlike in
            // the nullable int and date parsers.
            return string.IsNullOrEmpty(text) ? null : text;
        }

        public static string FromState(StateEnum state)
        {
            switch (state)
            {
                case StateEnum.InProgress: return "In Progress";
                case StateEnum.Done: return "Done";
                default: return "To Do";
            }
        }

        /// <summary>
        /// Dates joined by "; ", e.g. "03.06.2024; 04.06.2024".
        /// </summary>
        public static string FromDateList(IEnumerable<DateTime> dates)
        {
            if (dates == null) return "";
            // Each date goes through FromNullableDate, so it appears in the same short date format
            // that ToDateList parses back.
            return string.Join(DateSeparator, dates.Select(d => FromNullableDate(d)));
        }

        public static IEnumerable<DateTime> ToDateList(string text)
        {
            List<DateTime> dates = new List<DateTime>();
            if (string.IsNullOrWhiteSpace(text)) return dates;
            // The text is split on ';' alone. The space that FromDateList adds after each ';' is
            // accepted by DateTime.Parse, and blank pieces left by a trailing ';' are skipped. One
            // bad piece throws for the whole list.
            foreach (string item in text.Split(';'))
            {
                if (string.IsNullOrWhiteSpace(item)) continue;
                dates.Add(DateTime.Parse(item).Date);
            }
            return dates;
        }
    }
}
