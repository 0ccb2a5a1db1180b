/*
 * Builds one IRequest producing schedules for a set of employees over a date range and week start.
 */
using System;
using System.Collections.Generic;
using Fabric.Model.DataObjects;
using Fabric.Services.Data;

namespace Fabric.Services.Schedule
{
    public interface IScheduleService
    {
        IRequest<Model.DataObjects.Schedule> Request(IEnumerable<EmployeeV2> employees, DateTime fromDate, DateTime toDate, DateTime startOfWeek);
    }
}
