/*
 * Fetches schedules over a date range, with the logged-in user and the filtered user passed
 * separately.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Fabric.Services.Schedule
{
    public interface IRemoteScheduleProvider
    {
        Task<IEnumerable<Model.DataObjects.Schedule>> Get(Guid loggedInUserId, Guid filterUserId, DateTime startDate, DateTime stopDate, DateTime startOfWeek);
    }
}
