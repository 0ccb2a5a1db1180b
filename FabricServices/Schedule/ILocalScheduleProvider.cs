/*
 * Stores schedules per employee locally: remove by employee, read for a week start, or add one.
 */
using System;
using System.Collections.Generic;

namespace Fabric.Services.Schedule
{
    public interface ILocalScheduleProvider
    {
        void Remove(Guid employeeId);
        IList<Model.DataObjects.Schedule> Get(Guid employeeId, DateTime startOfWeek);
        void Add(Model.DataObjects.Schedule timeCard);
    }
}
