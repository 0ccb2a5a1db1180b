/*
 * Implements the same session store over an injected ISqliteDb. Each session is saved inside a
 * JobClockSessionRecord, and sessions are read back from each record's Value.
 */
using System;
using Fabric.Model;
using Fabric.Model.DataObjects;
using Splat;
using System.Collections.Generic;
using System.Linq;

namespace Fabric.Services.Data.Session
{
    public class SqliteJobClockSessionProvider: Fabric.Services.Session.ILocalJobClockSessionProvider
    {
        public ISqliteDb Db { get; set; }

        public SqliteJobClockSessionProvider(ISqliteDb db)
        {
            this.Db = db;
        }

        public void SetSent()
        {
            var items = Db.Select<JobClockSessionRecord>(x => x.IsSent == false);
            foreach (var item in items)
            {
                // The flag is set on the wrapped session and the record is rewritten, because the
                // IsSent column is computed from Value.
                item.Value.IsSent = true;
                Db.InsertOrReplace(item);
            }
        }

        public IList<Fabric.Model.DataObjects.Session> Get()
        {
            return Db.Select<JobClockSessionRecord>()
                .Select(r => r.Value).ToList();
        }

        public void Add(Fabric.Model.DataObjects.Session session)
        {
            // The row is keyed by the session Id through the record's primary key.
            Db.InsertOrReplace(new JobClockSessionRecord(session));
        }

		public void Remove(System.Linq.Expressions.Expression<Func<JobClockSessionRecord, bool>> predicate)
		{
			Db.Delete(predicate);
		}

        public bool Set(IEnumerable<Fabric.Model.DataObjects.Session> sessions)
        {
            foreach (var s in sessions)
            {
                Db.InsertOrReplace(new JobClockSessionRecord(s));
            }
            // Always reports true; a failure inside the loop surfaces only as an exception.
            return true;

        }

        public void RemoveSynced(DateTime priorTo)
        {
            // The predicate runs over the record's derived columns and matches sent sessions
            // stamped before priorTo.
            Db.Delete<JobClockSessionRecord>(x => x.IsSent == true && x.Timestamp < priorTo);
        }
    }
}
