/*
 * Stores schedules in a LiteDB collection named by the two overrides below, and adds removal by
 * employee and lookup by employee and week on top of the base provider.
 */
using System;
using System.Linq;
using LiteDB;
using Fabric.Services.Schedule;
using System.Collections.Generic;
using Fabric.Model.DataObjects;
namespace Fabric.Services.Data.Schedule
{
    public class LiteDBScheduleProvider 
        : BaseLocalDataProvider<Model.DataObjects.Schedule>, ILocalScheduleProvider
    {
        public override string DatabaseName => "Schedules";
        public override string CollectionName => "schedules";
       
        public void Remove(Guid employeeId)
        {
            base.Remove(c=>c.Employee.Id == employeeId);
        }

        /// <summary>
        /// StartOfWeek must equal the stored value exactly, so a value off by one tick is not
        /// returned; schedules with no Employee are skipped.
        /// </summary>
        public IList<Model.DataObjects.Schedule> Get(Guid employeeId, DateTime startOfWeek)
        {
            return Get().Where(s=> s.Employee?.Id == employeeId && s.StartOfWeek == startOfWeek).ToList();
        }
    }
}
