using System;
using System.Collections.Generic;
using System.Linq;
using Fabric.Model.DataObjects;
using Fabric.Services.JobClock;
using LiteDB;
using Splat;

namespace Fabric.Services.Data.JobClock
{
/// <summary>
/// Keeps job clocks in a LiteDB collection named by CollectionName, inside the database at
/// DatabasePath.
/// </summary>
public class LiteDbLocalJobClockProvider : BaseLocalDataProvider<Fabric.Model.DataObjects.JobClock>, ILocalJobClockProvider
{
	public override string DatabaseName => "JobClocks";
	public override string CollectionName => "jobClocks";

	[Obsolete("Remove once we migrate to the JobClocks synchronizer.")]
	public void Set(IEnumerable<Fabric.Model.DataObjects.JobClock> jobClocks)
	{
		try
		{
			using (var db = new LiteDatabase(DatabasePath))
			{
				// Dropping the collection first makes this a full replace, so any record absent
				// from jobClocks is gone afterwards.
				db.DropCollection(CollectionName);
				var col = db.GetCollection<Fabric.Model.DataObjects.JobClock>(CollectionName);
				foreach (var jobClock in jobClocks)
				{
					col.Insert(jobClock);
					LogHost.Default.Debug($"JLDP:Insert:{jobClock}");
				}

				// jobClocks is enumerated a second time here, so a lazy sequence runs twice.
				LogHost.Default.Info($"JLDP:InsertJC:{jobClocks.Count()}");
			}
		}
		catch (InvalidCastException ice)
		{
			// LiteDb will throw and InvalidCastException when we try to upsert a JobClock record with a missing field (ie LocationId).
			// However, it throws the exception *only if* you have JobClockLists that are not null.
			LogHost.Default.Error(ice, "Paging error Set");
			// A fresh database handle is opened because the one in the try block has already been
			// disposed.
			using (var db = new LiteDatabase(DatabasePath))
			{
				db.Rebuild();
			}
			throw;
		}
	}

	/// <summary>
	/// For each location key, the stored records for that location are removed, then every
	/// record in the value arrays is upserted.
	/// </summary>
	public void Update(IDictionary<Guid, Fabric.Model.DataObjects.JobClock[]> jobClocks)
	{
		try
		{
			LogHost.Default.Info($"JLDP:CommitJC:{jobClocks.Count()}");

			using (var db = new LiteDatabase(DatabasePath))
			{
				var col = db.GetCollection<Fabric.Model.DataObjects.JobClock>(CollectionName);

				foreach (var locationId in jobClocks.Keys)
				{
					if (col.DeleteMany(x => x.LocationId == locationId) > 0)
					{
						LogHost.Default.Debug($"JLDP:DeleteJC:{locationId}");
					}
				}

				foreach (var jobClockArray in jobClocks.Values)
				{
					foreach (var jobClock in jobClockArray)
					{
						// Upsert replaces a record that has the same id and inserts one that has a
						// new id, so repeated serials do not add copies.
						col.Upsert(jobClock);
						LogHost.Default.Debug($"JLDP:UpsertJC:{jobClock.Serial},{jobClock.LocationId},{jobClock.LocationName},{jobClock.Issued}");
					}
				}
			}
		}
		catch (InvalidCastException ice)
		{
			LogHost.Default.Error(ice, "Paging error Update");
			// LiteDb will throw and InvalidCastException when we try to upsert a JobClock record with a missing field (ie LocationId).
			// However, it throws the exception *only if* you have JobClockLists that are not null.
			using (var db = new LiteDatabase(DatabasePath))
			{
				db.Rebuild();
			}
			throw;
		}
	}

	/// <summary>
	/// Returns only records whose serial matches exactly and which were issued at or before
	/// issuedOn. An Issued equal to issuedOn is included.
	/// </summary>
	public IEnumerable<Fabric.Model.DataObjects.JobClock> FindBySerialIfIssuedBefore(string serial, DateTime issuedOn)
	{
		return Find(ToExpression(serial, issuedOn));
	}

	/// <summary>
	/// Matches are by ordinal prefix, so a serial of "AB" also matches "ABC".
	/// </summary>
	public IEnumerable<Fabric.Model.DataObjects.JobClock> FindByEitherSerial(string serial1, string serial2)
	{
		return Find(ToExpression(serial1, serial2));
	}

	private static System.Linq.Expressions.Expression<System.Func<Fabric.Model.DataObjects.JobClock, bool>> ToExpression(string serial1,
																														string serial2)
	{
		// if we select more than one we're going to have to return something other than a Fabric.Model.DataObjects.JobClock or wrap
		// it in some other object, tuple, etc.
		
		return (record => record.Serial.StartsWith(serial1, StringComparison.Ordinal) || record.Serial.StartsWith(serial2, StringComparison.Ordinal));
	}
	
	private static System.Linq.Expressions.Expression<System.Func<Fabric.Model.DataObjects.JobClock, bool>> ToExpression(string serial,
																														DateTime issuedOn)
	{
		return (record => record.Serial == serial && record.Issued <= issuedOn);
	}
}
}
