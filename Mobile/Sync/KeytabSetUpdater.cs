/*
 * Groups keytabs per employee id string and Commit hands the whole dictionary to Keytab.Set. The
 * employee name stored is the one given with the first keytab for that id. Errors are logged with
 * a "DASV:" prefix, not thrown.
 */
using System;
using System.Collections.Generic;
using DryIoc;
using Fabric.Model.DataObjects;
using Fabric.Services;
using Fabric.Services.Data;
using Mobile.Shared;

namespace Mobile.Sync
{
	public class KeytabSetUpdater
	{
		private readonly IDataService _dataService;
		private readonly Dictionary<string, KeytabSet> _keytabSets;

		public KeytabSetUpdater()
		{
			_dataService = Ioc.Container.Resolve<IDataService>();
			_keytabSets = new Dictionary<string, KeytabSet>();
		}

		public void Add(string keytabSerial, string issued, string employeeId, string employeeName)
		{
			try
			{
				// The name is taken only when the employee is first seen; names passed later for
				// the same id are ignored.
				if (!_keytabSets.ContainsKey(employeeId))
				{
					_keytabSets.Add(employeeId,
					                new KeytabSet
					                {
						                EmployeeId = Guid.Parse(employeeId),
						                EmployeeName = employeeName,
						                Keytabs = new List<Keytab>()
					                });
				}
				// A bad employee Guid stops the call before a set is created; a bad issued date
				// drops only this keytab, and a set created just above is kept.
				_keytabSets[employeeId].Keytabs.Add(new Keytab
				                                    {
					                                    Serial = keytabSerial,
					                                    Issued = DateTime.Parse(issued)
				                                    });
			}
			catch (Exception e)
			{
				Splat.LogHost.Default.Error(e, "DASV:" + e.Message);
			}
		}

		public void Commit()
		{
			try
			{
				// Unlike KeytabsSynchronizer, this calls Set rather than Update.
				_dataService.Keytab.Set(_keytabSets);
			}
			catch (Exception e)
			{
				Splat.LogHost.Default.Error(e, "DASV:" + e.Message);
			}
		}
	}
}
