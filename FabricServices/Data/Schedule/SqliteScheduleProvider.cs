/*
 * SQLite store for schedules, read, written and cleared by employee id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fabric.Services.Schedule;

namespace Fabric.Services.Data.Schedule
{
    public class SqliteScheduleProvider : ILocalScheduleProvider
    {
        public ISqliteDb Db { get; set; }

        public SqliteScheduleProvider(ISqliteDb db)
        {
            Db = db;
        }

        public void Remove(Guid employeeId)
        {
            Db.Delete<ScheduleRecord>(r => r.EmployeeId == employeeId);
        }

        public IList<Model.DataObjects.Schedule> Get(Guid employeeId, DateTime startOfWeek)
        {
            // StartOfWeek must equal the stored value exactly, time of day included, so callers
            // must pass the same week start that was stored.
            return Db.Select<ScheduleRecord>(p => p.EmployeeId == employeeId && p.StartOfWeek == startOfWeek)
                .Select(p => p.Value).ToList();
        }

        public void Add(Model.DataObjects.Schedule schedule)
        {
            // InsertOrReplace replaces any existing row with the same primary key instead of
            // adding a duplicate.
            Db.InsertOrReplace(new ScheduleRecord(schedule));
        }
    }
}
