/*
 * Fetches an employee's time cards for a date range, along with the day each week begins.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Fabric.Services.TimeCard
{
    public interface IRemoteTimeCardProvider
    {
        Task<IEnumerable<Model.DataObjects.TimeCard>> Get(Guid employeeId, DateTime startDate, DateTime stopDate, DayOfWeek startDayOfWeek);
    }
}
