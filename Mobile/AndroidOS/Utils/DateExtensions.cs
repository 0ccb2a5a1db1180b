/*
 * Adds a Java Date's milliseconds to the Unix epoch. ToLocalTime treats that unspecified-kind
 * value as UTC.
 */
using System;

namespace Mobile.AndroidOS.Utils
{
    public static class DateExtensions
    {
        public static DateTime ToDateTime(this Java.Util.Date date)
        {
            DateTime result = new DateTime(1970, 1, 1);
            result = result.AddMilliseconds(date.Time);
            return result.ToLocalTime();
        }
    }
}
