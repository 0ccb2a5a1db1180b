/*
 * Gathers a flat list of job clocks from string fields, and Commit passes the whole list to
 * JobClock.Set. Parse failures drop only that clock and are logged with a "DASV:" prefix.
 */
using System;
using System.Collections.Generic;
using DryIoc;
using Fabric.Model.DataObjects;
using Fabric.Services;
using Mobile.Shared;
using Splat;

namespace Mobile.Sync
{
	public class JobClocksUpdater
	{
		private readonly IDataService _dataService;
		private readonly List<JobClock> _jobClocks;

		public JobClocksUpdater()
		{
			_dataService = Ioc.Container.Resolve<IDataService>();
			_jobClocks = new List<JobClock>();
		}

		public void Add(string jobClockSerial, string issued, string locationId, string locationName)
		{
			try
			{
				// The object is built before the list Add runs, so a bad Guid or date leaves the
				// list unchanged.
				_jobClocks.Add(new JobClock
				               {
					               Serial = jobClockSerial,
					               LocationId = Guid.Parse(locationId),
					               LocationName = locationName,
					               Issued = DateTime.Parse(issued)
				               });
			}
			catch (Exception e)
			{
				LogHost.Default.Error(e, "DASV:" + e.Message);
			}
		}

		public void Commit()
		{
			try
			{
				// The list is never cleared, so a second Commit passes the same clocks again
				// together with any added since.
				_dataService.JobClock.Set(_jobClocks);
			}
			catch (Exception e)
			{
				LogHost.Default.Error(e, "DASV:" + e.Message);
			}
		}
	}
}
