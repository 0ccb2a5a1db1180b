/*
 * Supplies the current local time, read fresh from DateTime.Now on each access.
 */
using System;

namespace Fabric.Services
{
    public class DateTimeService : IDateTimeService
    {
        public DateTime Now { get { return DateTime.Now; } }

        public DateTimeService()
        {
        }
    }
}
