using System;
using System.IO;
using DryIoc;
using Fabric.Services.Data;
using Fabric.Services.Data.Session;
using Mobile.Shared;
using Splat;

namespace Mobile.Sync
{
	public static class JobClockSessionHelper
	{
		/// <summary>
		/// Runs only if the old database file exists. That file is deleted once every record is
		/// copied, so a failed migration is attempted again.
		/// </summary>
		public static void MigrateLiteDBtoSqlite()
		{
			var oldProvider = new LiteDBJobClockSessionProvider();
			if (!File.Exists(oldProvider.DatabasePath))
				return; // nothing to do
			// Declared outside the try so the catch can report how many records were copied before
			// the failure.
			var i = 0;
			try
			{
				// Read records from old storage and write them to new storage, migrating schema if needed.
				var db = Ioc.Container.Resolve<ISqliteDb>();
				var newProvider = new SqliteJobClockSessionProvider(db);
				foreach (var record in oldProvider.Get())
				{
					newProvider.Add(record);
					i++;
				}
				LogHost.Default.Info($"JCSH:Migrated {i} records OK.");
				File.Delete(oldProvider.DatabasePath);
			}
			catch (Exception e)
			{
				LogHost.Default.Info($"JCSH:Migrate failed after record {i}.");
				LogHost.Default.Info("JCSH:MigrateLiteDBToSqlite threw an exception: " + e.GetType().Name + ":" +
				                     e.Message + "\n" + e.StackTrace);
			}
		}
	}
}
