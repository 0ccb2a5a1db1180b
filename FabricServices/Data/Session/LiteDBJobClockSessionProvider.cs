/*
 * Keeps job clock sessions in a LiteDB collection and opens the database file anew for each
 * operation. SetSent marks unsent sessions as sent. Set bulk-inserts sessions and rebuilds the
 * database when an InvalidCastException stops it. RemoveSynced deletes old sent sessions through
 * the base Remove.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LiteDB;
using Fabric.Model.DataObjects;
using Fabric.Model;
using Splat;

namespace Fabric.Services.Data.Session
{
    public class LiteDBJobClockSessionProvider : BaseLocalDataProvider<Fabric.Model.DataObjects.Session>, Fabric.Services.Session.ILocalJobClockSessionProvider
    {
        public override string DatabaseName => "Sessions";
        public override string CollectionName => "sessions";

        public void SetSent()
        {
            using (var db = new LiteDatabase(this.DatabasePath))
            {
                var col = db.GetCollection<Fabric.Model.DataObjects.Session>(this.CollectionName);

                // Each matching document is updated on its own, and sessions already sent are left
                // as they are.
                foreach (var item in col.Find(x => x.IsSent == false))
                {
                    item.IsSent = true;
                    col.Update(item);
                }
            }
        }

        public bool Set(IEnumerable<Fabric.Model.DataObjects.Session> sessions)
        {
            try
            {
                using (var db = new LiteDatabase(this.DatabasePath))
                {
                    var col = db.GetCollection<Fabric.Model.DataObjects.Session>(this.CollectionName);
                    foreach (var s in sessions)
                    {
                        col.Insert(s);
                        LogHost.Default.Info($"SLDP:Migrate:{s}");
                    }
                    // Count() enumerates sessions a second time, so a lazy sequence is evaluated
                    // again here.
                    LogHost.Default.Info($"SLDP:Migrated:{sessions.Count()}");
                }
                return true;
            }
            catch (InvalidCastException e)
            {
                // The rebuild opens a fresh connection, since the first one was disposed on
                // leaving its using block, and the caller then gets false.
                LogHost.Default.Error(e, "Paging error Set");
                using (var db = new LiteDatabase(this.DatabasePath))
                {
                    db.Rebuild();
                    return false;
                }
            }

        }

        public void RemoveSynced(DateTime priorTo)
        {
            // A session matches only if it is both sent and stamped before priorTo, so an unsent
            // session is kept however old it is.
            Remove(x => x.IsSent == true && x.Timestamp < priorTo);
        }
    }
}
