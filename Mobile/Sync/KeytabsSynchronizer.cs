/*
 * Groups keytabs per employee id string, and Commit passes the dictionary to Keytab.Update.
 * Employees can be added without keytabs, and each AddKeytab overwrites the employee name, so the
 * name from the last call wins. Errors are logged with a "DASV:" prefix, not thrown.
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
	public class KeytabsSynchronizer
	{
		private readonly IDataService _dataService;
		private readonly Dictionary<string, KeytabSet> _keytabSets;

		public KeytabsSynchronizer()
		{
			_dataService = Ioc.Container.Resolve<IDataService>();
			_keytabSets = new Dictionary<string, KeytabSet>();
		}

		public void AddEmployee(string employeeId)
		{
			try
			{
				// An employee added only through AddEmployee has no name until AddKeytab sets one.
				if (!_keytabSets.ContainsKey(employeeId))
				{
					_keytabSets.Add(employeeId,
					                new KeytabSet
					                {
						                EmployeeId = Guid.Parse(employeeId),
						                Keytabs = new List<Keytab>()
					                });
				}
			}
			catch (Exception e)
			{
				LogHost.Default.Error(e, "DASV:" + e.Message);
			}
		}

		public void AddKeytab(string keytabSerial, string issued, string employeeId, string employeeName)
		{
			try
			{
				// If the id did not parse, no set exists and the indexer throws
				// KeyNotFoundException, which the catch logs.
				AddEmployee(employeeId);
				// The name is written before the issued date is parsed, so a bad date still
				// updates the name.
				_keytabSets[employeeId].EmployeeName = employeeName;
				_keytabSets[employeeId].Keytabs.Add(new Keytab
				                                    {
					                                    Serial = keytabSerial,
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
				_dataService.Keytab.Update(_keytabSets);
			}
			catch (Exception e)
			{
				LogHost.Default.Error(e, "DASV:" + e.Message);
			}
		}
	}
}
