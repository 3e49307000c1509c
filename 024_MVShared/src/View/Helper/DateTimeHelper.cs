/*
 * Formats the time elapsed from a past moment to now as an optional day count followed by
 * hh:mm:ss.
 */
using System;

namespace MVShared.View.Helper
{
    public class DateTimeHelper
    {
        public static string GetDatespanToNowAsString(DateTime? dt)
        {
            string retVal = null;


            if (dt.HasValue)
            {
                DateTime startTime = dt.Value;
                DateTime endTime = DateTime.Now;
                long span;

                // A null input, or a start later than now, returns null rather than a negative
                // span.
                if (endTime.Ticks >= startTime.Ticks)
                {
                    span = endTime.Ticks - startTime.Ticks;
                    TimeSpan ts = new TimeSpan(span);

                    string curRetVal = string.Empty;
                    string format;

                    // Days appear only when there is at least one. For example, 1 day 2 h 3 min 4
                    // s gives "1 Tg 02:03:04", and 90 s gives "00:01:30". Hours stay below 24
                    // because days are split off.
                    if (ts.Days > 0)
                    {
                        format = ts.Days.ToString();
                        curRetVal = format + " Tg" + " ";
                    }

                    format = ts.Hours.ToString();
                    curRetVal += format.PadLeft(2, '0') + ":";
                    format = ts.Minutes.ToString();
                    curRetVal += format.PadLeft(2, '0') + ":";
                    format = ts.Seconds.ToString();
                    curRetVal += format.PadLeft(2, '0');
                    
                    retVal =  curRetVal;
                }

            }

            return retVal;

        }
    }
}
