/*
 * Stores time cards in SQLite as TimeCardRecord rows, filtering and deleting on the record's own
 * EmployeeId and StartOfWeek columns and unwrapping each row's Value on read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fabric.Model.DataObjects;
using Fabric.Services.TimeCard;

namespace Fabric.Services.Data.TimeCard
{
    public class SqliteDbTimeCardProvider : ILocalTimeCardProvider
    {
        public ISqliteDb Db { get; set; }

        public SqliteDbTimeCardProvider(ISqliteDb db) => Db = db;

        public void Remove(Guid employeeId) => Db.Delete<TimeCardRecord>(r => r.EmployeeId == employeeId);

        public IList<Model.DataObjects.TimeCard> Get(Guid employeeId, DateTime from, DateTime to)
        {
            // Both StartOfWeek bounds are inclusive.
            return Db.Select<TimeCardRecord>(c => c.EmployeeId == employeeId && c.StartOfWeek >= from && c.StartOfWeek <= to).Select(r => r.Value).ToList();
        }

        /// <summary>
        /// A row with the same primary key is replaced rather than duplicated.
        /// </summary>
        public void Add(Model.DataObjects.TimeCard timeCard) => Db.InsertOrReplace(new TimeCardRecord(timeCard));
    }
}
