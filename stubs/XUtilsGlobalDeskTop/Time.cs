// Replacement for the maker's XUtils library (not served by any registry): time spans as text.
using System;

namespace XUtils.Time
{
    public static class TimeUtil01
    {
        [Flags]
        public enum EnumTimeSpanFormat { None = 0, Date = 1, Time = 2 }

        public enum EnumDateTimeLang { PL }

        /// <summary>
        /// Date gives the whole days ("1 dzień", "5 dni"), Time gives hh:mm:ss (all hours when
        /// Date is not given); both are joined by a space.
        /// </summary>
        public static string TimeSpanToString(TimeSpan timeSpan, EnumTimeSpanFormat format, EnumDateTimeLang lang)
        {
            string sign = timeSpan < TimeSpan.Zero ? "-" : string.Empty;
            TimeSpan span = timeSpan.Duration();
            bool date = (format & EnumTimeSpanFormat.Date) != 0;
            bool time = (format & EnumTimeSpanFormat.Time) != 0;

            // PL is the only language: "dzień" for one day, "dni" for any other number.
            string days = span.Days + (span.Days == 1 ? " dzień" : " dni");
            int hours = date ? span.Hours : (int)span.TotalHours;
            string clock = hours.ToString("00") + ":" + span.Minutes.ToString("00") + ":" + span.Seconds.ToString("00");

            if (date && time) return sign + days + " " + clock;
            if (date) return sign + days;
            if (time) return sign + clock;
            return string.Empty;
        }
    }
}
