using System;
using System.IO;
using Fabric.Model.DataObjects;
using Fabric.Services.Data;
using Fabric.Services.Data.Session;
using Splat;

namespace Fabric.Services
{
    public static class DatabaseMigrator
    {
        /// <summary>
        /// Copies every stored session from the LiteDB file into SQLite, then removes the file so
        /// the copy runs at most once.
        /// </summary>
        public static void MigrateJobClockSession(ISqliteDb sqliteDb)
        {
            var liteDb = new LiteDBJobClockSessionProvider();

            // no database no migrations
            if (!File.Exists(liteDb.DatabasePath)) return;

            try
            {
                var sqlitedb = new SQliteJobClockSessionProvider(sqliteDb);

                foreach (Fabric.Model.DataObjects.Session session in liteDb.Get())
                    sqlitedb.Add(session);

                return;
            }
            catch (Exception ex)
            {
                // A failure is logged, not rethrown, and the file is still deleted, so sessions
                // not yet copied are lost and never retried.
                LogHost.Default.Error(ex, "DBMG:LiteDB Migration threw an exception.");
            }
            finally
            {
                LogHost.Default.Error("DBMG:Deleting " + liteDb.DatabasePath);
                // Runs after success and after failure alike; if the delete itself throws, that
                // exception reaches the caller.
                File.Delete(liteDb.DatabasePath);
            }
        }
    }
}
