/*
 * Builds one IRequest yielding time cards for several employees over a date range and week start
 * day.
 */
using System;
using System.Collections.Generic;
using Fabric.Model.DataObjects;
using Fabric.Services.Data;

namespace Fabric.Services.TimeCard
{
    public interface ITimeCardService
    {
        IRequest<Model.DataObjects.TimeCard> Request(IEnumerable<Guid> employeeIds, DateTime fromDate, DateTime toDate, DayOfWeek startOfWeek);
    }
}
