using System;
using System.Collections.Generic;
using System.Linq;
using Fabric.Model.DataObjects;
using Fabric.Services.JobClock;
using Splat;

namespace Fabric.Services.Data.JobClock
{
/// <summary>
/// Stores job clocks as JobClockRecord rows through ISqliteDb. Log levels are read once, at type
/// load.
/// </summary>
public class SqliteLocalJobClockProvider : ILocalJobClockProvider
{
	#region Log Aggregators

	/// <summary>
	/// These flags are cached statically, so a log level changed after startup is not picked up.
	/// </summary>
	static readonly bool IsDebugEnabled = LogHost.Default.Level <= LogLevel.Debug;
	static readonly bool IsInfoEnabled = LogHost.Default.Level <= LogLevel.Info;
	static readonly bool IsErrorEnabled = LogHost.Default.Level <= LogLevel.Error;

	private const string LogTag = "JLDP";

	#endregion

	public ISqliteDb Db { get; }

	public SqliteLocalJobClockProvider(ISqliteDb db)
	{
		Db = db;
	}

	#region ILocalJobClockProvider => JobClock

	public void Set(IEnumerable<Fabric.Model.DataObjects.JobClock> jobClocks)
	{
		if (IsInfoEnabled)
		{
			LogHost.Default.Info($"{LogTag}:InsertCount:{jobClocks.Count()}");
		}
		
		InsertOrReplace(jobClocks, jobClock =>
		{
			if (IsDebugEnabled)
			{
				LogHost.Default.Debug($"{LogTag}:Insert:{jobClock}");
			}
		});
	}
	
	private void InsertOrReplace(IEnumerable<Fabric.Model.DataObjects.JobClock> data, Action<Fabric.Model.DataObjects.JobClock> action)
	{
		foreach (var jobClock in data)
		{
			// InsertOrReplace keeps one row per key, so a repeated job clock replaces the earlier
			// row instead of duplicating it.
			Db.InsertOrReplace(new JobClockRecord(jobClock));
			action(jobClock);
		}
	}

	/// <summary>
	///  For each location in the given dictionary, remove all the existing JobClocks for that location, and insert the
	///  new list of JobClocks.
	/// </summary>
	/// <param name="jobClocks"></param>
	public void Update(IDictionary<Guid, Fabric.Model.DataObjects.JobClock[]> jobClocks)
	{
		if (IsInfoEnabled)
		{
			LogHost.Default.Info($"{LogTag}:CommitCount:{jobClocks.Count}");
		}

		// The deleted locations come from the records' own LocationId values, not from the
		// dictionary keys. A key whose array is empty therefore clears nothing.
		var records = jobClocks.Values.SelectMany(jka => jka).ToList();
		
		foreach (var location in records.Select(j => j.LocationId).Distinct().ToList())
		{
			// All rows for the location are deleted before any insert. Doing it in the other order
			// would delete the new rows as well.
			var deleted = Db.Delete<JobClockRecord>(jc => jc.LocationId == location);
			if (IsDebugEnabled && deleted > 0)
			{
				LogHost.Default.Debug($"{LogTag}:Deleted: {deleted} JobClocks for {location}");
			}
		}

		InsertOrReplace(records, jobClockRecord =>
		{
			if (IsDebugEnabled)
			{
				LogHost.Default.Debug($"{LogTag}:Upsert:{jobClockRecord}");
			}
		});
	}

	#endregion
	
	private static System.Linq.Expressions.Expression<Func<JobClockRecord, bool>> ToExpression(string serial1,
																								string serial2)
	{
		// if we select more than one we're going to have to return something other than a Fabric.Model.DataObjects.JobClock or wrap
		// it in some other object, tuple, etc.

		// sqlite-net 1.11 makes StartsWith "substr(Serial, 1, n) = ?" and binds a StringComparison as the next "?".
		return (record => record.Serial.StartsWith(serial1) || record.Serial.StartsWith(serial2));
	}

	private static System.Linq.Expressions.Expression<Func<JobClockRecord, bool>> ToExpression(string serial,
																								DateTime issuedOn)
	{
		return (record => record.Serial == serial && record.Issued <= issuedOn);
	}

	public IEnumerable<Fabric.Model.DataObjects.JobClock> FindBySerialIfIssuedBefore(string serial, DateTime issuedOn)
	{
		// The result is lazy, so each enumeration runs the query again.
		return Db.Select(ToExpression(serial, issuedOn)).Select(jcr => jcr.Value);
	}

	public IEnumerable<Fabric.Model.DataObjects.JobClock> FindByEitherSerial(string serial1, string serial2)
	{
		// ToList runs the query at once, so later enumerations reuse that snapshot.
		return Db.Select(ToExpression(serial1, serial2)).ToList().Select(jcr => jcr.Value);
	}
}
}
