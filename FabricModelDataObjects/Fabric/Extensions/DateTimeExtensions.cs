using System;

namespace Fabric.Extensions
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Midnight of the latest day on or before the date that falls on startOfWeek.
        /// </summary>
        public static DateTime StartOfWeek(this DateTime date, DayOfWeek startOfWeek)
        {
            var days = (7 + (date.DayOfWeek - startOfWeek)) % 7;
            return date.Date.AddDays(-days);
        }
    }
}
