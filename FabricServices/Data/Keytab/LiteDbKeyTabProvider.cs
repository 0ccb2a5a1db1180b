/*
 * Stores keytab sets in a LiteDB file at DatabasePath, opening and disposing a fresh LiteDatabase
 * on each call. Set drops the collection and inserts every set, while Update upserts the given
 * sets into the existing collection. If either method hits an InvalidCastException, it logs the
 * error, rebuilds the database file, then rethrows.
 */
using System;
using System.Collections.Generic;
using Fabric.Extensions;
using Fabric.Model.DataObjects;
using Fabric.Services.Keytab;
using LiteDB;
using Splat;

namespace Fabric.Services.Data.Keytab
{
    /// <summary>
    /// LiteDB store of keytab sets.
    /// </summary>
    public class LiteDbKeyTabProvider : BaseLocalDataProvider<KeytabSet>, ILocalKeyTabProvider
    {
        public override string DatabaseName => "KeytabSets";
        /// <summary>
        /// Set drops, and both methods open, the collection by this name, so changing it leaves
        /// earlier data under the old name.
        /// </summary>
        public override string CollectionName => "keytabSets";

        /// <summary>
        /// Replaces the whole collection: sets missing from the input are gone afterwards.
        /// Dictionary keys are ignored; only values are stored.
        /// </summary>
        public void Set(Dictionary<string, KeytabSet> keytabSets)
        {
            try
            {
                using (var db = new LiteDatabase(DatabasePath))
                {
                    // Dropping first means a failure partway through leaves only the sets inserted
                    // so far.
                    db.DropCollection(CollectionName);
                    var keytabSetCollection = db.GetCollection<KeytabSet>(CollectionName);
                    foreach (var keytabSet in keytabSets.Values)
                    {
                        keytabSetCollection.Insert(keytabSet);
                        LogHost.Default.Debug(
                            $"KLDP:Insert:{keytabSet}");
                    }

                    // Logs the input count, which equals the number inserted only when no insert
                    // threw.
                    LogHost.Default.Info(
                        $"KLDP:Insert:{keytabSets.Count}");
                }
            }
            catch (InvalidCastException iex)
            {
                LogHost.Default.Error(iex, "Paging error Set");
                // The first connection is already disposed when the exception leaves its using
                // block, so the rebuild opens a new one.
                using (var db = new LiteDatabase(DatabasePath))
                {
                    db.Rebuild();
                }
                // A bare throw keeps the original stack trace, so the caller still sees the
                // failure even after the rebuild.
                throw;
            }
        }

        /// <summary>
        /// Upserts the given sets and keeps all others.
        /// </summary>
        public void Update(Dictionary<string, KeytabSet> keytabSets)
        {
            try
            {
                // This is logged before the database is opened, so the count appears even if
                // opening fails.
                LogHost.Default.Info(
                    $"KLDP:Commit:{keytabSets.Count}");
                using (var db = new LiteDatabase(DatabasePath))
                {
                    var keytabSetCollection = db.GetCollection<KeytabSet>(CollectionName);
                    foreach (var keytabSet in keytabSets.Values)
                    {
                        // Upsert replaces a document with the same id, or inserts it if none
                        // exists.
                        keytabSetCollection.Upsert(keytabSet);
                        LogHost.Default.Debug(
                            $"KLDP:Upsert:{keytabSet.EmployeeId},{keytabSet.EmployeeName},{keytabSet.Keytabs.Count}");
                    }
                }
            }
            catch (InvalidCastException iex)
            {
                LogHost.Default.Error(iex, "Paging error Update");
                using (var db = new LiteDatabase(DatabasePath))
                {
                    db.Rebuild();
                }
                throw;
            }
        }
    }
}
