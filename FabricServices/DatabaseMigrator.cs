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
        /// the copy runs once; after a failure the file stays and the copy runs again.
        /// </summary>
        public static void MigrateJobClockSession(ISqliteDb sqliteDb)
        {
            var liteDb = new LiteDBJobClockSessionProvider();

            // no database no migrations
            if (!File.Exists(liteDb.DatabasePath)) return;

            try
            {
                var sqliteProvider = new SqliteJobClockSessionProvider(sqliteDb);

                foreach (Fabric.Model.DataObjects.Session session in liteDb.Get())
                    sqliteProvider.Add(session);

                LogHost.Default.Error("DBMG:Deleting " + liteDb.DatabasePath);
                File.Delete(liteDb.DatabasePath);
            }
            catch (Exception ex)
            {
                // A failure is logged, not rethrown; the file is kept so the copy is retried.
                LogHost.Default.Error(ex, "DBMG:LiteDB Migration threw an exception.");
            }
        }
    }
}
