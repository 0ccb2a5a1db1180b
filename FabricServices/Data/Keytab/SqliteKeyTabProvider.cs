/*
 * Stores keytab sets in SQLite, one row per employee, and Get reads every row back as its
 * KeytabSet. Set empties the table before writing, while Update only upserts, so sets left out of
 * an Update keep their rows. Both paths log each written set at debug level and the count at info
 * level.
 */
using System.Collections.Generic;
using System.Linq;
using Fabric.Services.Keytab;

namespace Fabric.Services.Data.Keytab
{
    public class SqliteKeyTabProvider : ILocalKeyTabProvider
    {
        public ISqliteDb Db { get; set; }

        public SqliteKeyTabProvider(ISqliteDb db)
        {
            Db = db;
        }

        public IList<Model.DataObjects.KeytabSet> Get() => Db.Select<KeyTabSetRecord>().Select(p => p.Value).ToList();

        public void Add(Model.DataObjects.KeytabSet keytabSet)
        {
            // InsertOrReplace on the EmployeeId primary key means a second set for the same
            // employee replaces the first.
            Db.InsertOrReplace(new KeyTabSetRecord(keytabSet));
        }

        /// <summary>
        /// Replaces the stored sets: the rows are cleared, then each set is written as Update does.
        /// </summary>
        public void Set(Dictionary<string, Model.DataObjects.KeytabSet> keytabSets)
        {
            // The predicate is true for every row, so the whole table is cleared.
            Db.Delete<KeyTabSetRecord>(r => true);
            InsertOrUpdate(keytabSets, set => Splat.LogHost.Default.Debug($"KLDP:Insert:{set}"));
            Splat.LogHost.Default.Info($"KLDP:Insert:{keytabSets.Count}");
        }

        public void Update(Dictionary<string, Model.DataObjects.KeytabSet> keytabSets)
        {
            InsertOrUpdate(keytabSets, set => Splat.LogHost.Default.Debug(
                $"KLDP:Upsert:{set.EmployeeId},{set.EmployeeName},{set.Keytabs.Count}"));
            Splat.LogHost.Default.Info($"KLDP:Update:{keytabSets.Count}");
        }

        private void InsertOrUpdate(Dictionary<string, Model.DataObjects.KeytabSet> keytabSets,
            System.Action<Model.DataObjects.KeytabSet> logAction)
        {
            // Dictionary keys are not stored; only the sets are written, in enumeration order.
            foreach (var pair in keytabSets)
            {
                Add(pair.Value);
                logAction(pair.Value);
            }
        }
    }
}
