/*
 * Keeps time cards in the "timeCards" collection of the "TimeCards" database through the base
 * local provider, removing and filtering them by employee.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fabric.Model.DataObjects;
using Fabric.Services.TimeCard;

namespace Fabric.Services.Data.TimeCard
{
    public class LiteDBTimeCardProvider : BaseLocalDataProvider<Model.DataObjects.TimeCard>, ILocalTimeCardProvider
    {
        public override string DatabaseName { get => "TimeCards"; }
        public override string CollectionName { get => "timeCards"; }

        public void Remove(Guid employeeId) => Remove(c => c.Employee.EmployeeId == employeeId);


        public IList<Model.DataObjects.TimeCard> Get(Guid employeeId, DateTime from, DateTime to)
        {
            // Loads every card and filters in memory; cards with no Employee are skipped, and both
            // week bounds are inclusive.
            return Get().Where(c => c.Employee?.EmployeeId == employeeId && c.StartOfWeek >= from && c.StartOfWeek <= to).ToList();
        }
    }
}
