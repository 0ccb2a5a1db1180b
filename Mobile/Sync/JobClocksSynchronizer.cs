/*
 * Gathers job clocks from string fields into one set per location, then Commit hands every set to
 * JobClock.Update as a map from location Guid to an array of clocks. Locations can be added with
 * or without clocks, in any order, before a single Commit. Every step catches and logs with a
 * "DASV:" prefix instead of throwing, so bad input only drops the entry involved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fabric.Services;
using Fabric.Model.DataObjects;
using Splat;
using JobClock = Fabric.Model.DataObjects.JobClock;
using Mobile.Shared;
using DryIoc;

namespace Mobile.Sync
{
	public class JobClocksSynchronizer
	{
		private readonly IDataService _dataService;
		/// <summary>
		/// Keyed by the id string as given, so two spellings of the same Guid become separate sets,
		/// and Commit's Guid-keyed map keeps only one of them.
		/// </summary>
		private readonly Dictionary<string, JobClockSet> _jobClockSets;

		public JobClocksSynchronizer()
		{
			_dataService = Ioc.Container.Resolve<IDataService>();
			_jobClockSets = new Dictionary<string, JobClockSet>();
		}

		public void AddLocation(string locationId)
		{
			try
			{
				// Adding a location a second time keeps the clocks it already has.
				if (!_jobClockSets.ContainsKey(locationId))
				{
					// If Guid.Parse fails, nothing is added and the error is only logged.
					_jobClockSets.Add(locationId,
					                  new JobClockSet
					                  {
						                  LocationId = Guid.Parse(locationId),
						                  JobClocks = new List<JobClock>()
					                  });
				}
			}
			catch (Exception e)
			{
				LogHost.Default.Error(e, "DASV:" + e.Message);
			}
		}

		public void AddJobClock(string jobClockSerial, string issued, string locationId, string locationName)
		{
			try
			{
				// If the location id failed to parse, no set exists and the indexer below throws
				// KeyNotFoundException, which the catch logs.
				AddLocation(locationId);
				// The initializer runs in full before Add, so an unreadable issued date leaves
				// this clock out.
				_jobClockSets[locationId].JobClocks.Add(new JobClock
				                                        {
					                                        LocationId = Guid.Parse(locationId),
					                                        LocationName = locationName,
					                                        Serial = jobClockSerial,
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
				var jobClocksByLocation = new Dictionary<Guid, JobClock[]>();
				foreach (var jobClockSet in _jobClockSets.Values)
				{
					// A location with no clocks still yields an empty array, so Update receives it
					// too.
					jobClocksByLocation[jobClockSet.LocationId] = jobClockSet.JobClocks.ToArray();
				}
				_dataService.JobClock.Update(jobClocksByLocation);
			}
			catch (Exception e)
			{
				LogHost.Default.Error(e, "DASV:" + e.Message);
			}
		}

		private class JobClockSet
		{
			public Guid LocationId { get; set; }
			public List<JobClock> JobClocks { get; set; }
		}
	}
}
