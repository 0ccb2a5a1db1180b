/*
 * Formats a time span as compact hour, minute and second text, dropping leading zero units and
 * truncating fractional seconds.
 */
using System;


namespace Fabric.ViewModels.TimeClock
{
    public static class TimeClockUtils
    {
        public static string FormatDuration(TimeSpan timeSpan)
        {
            // The sign is handled separately and the units come from the absolute value; for
            // example, -3725 seconds gives 1 hour, 2 minutes and 5 seconds, shown as "-1h 2m 5s".
            bool isNegative = timeSpan.TotalSeconds < 0;
            double totalSeconds = Math.Abs(timeSpan.TotalSeconds);

            int hours = (int)(totalSeconds / 3600d);
            totalSeconds -= hours * 3600;

            int minutes = (int)(totalSeconds / 60d);
            totalSeconds -= minutes * 60;

            string result;

            // Examples: 90 seconds gives "1m 30s", 59.9 seconds gives "59s", and -0.5 seconds
            // gives "-0s".
            if (hours > 0)
            {
                result = string.Format("{0}h {1}m {2}s", hours, minutes, (int)totalSeconds);
            }
            else if (minutes > 0)
            {
                result = string.Format("{0}m {1}s", minutes, (int)totalSeconds);
            }
            else
            {
                result = string.Format("{0}s", (int)totalSeconds);
            }

            if (isNegative)
            {
                result = "-" + result;
            }

            return result;
        }
    }
}
