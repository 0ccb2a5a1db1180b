/*
 * Stages sessions from string fields in the private Session class, keyed by id, and attaches
 * records to them. Commit turns each staged session into a data object, parsing the Guid and
 * dates, and passes them to Session.Set. AddSession must come before AddRecord for the same id.
 * Commit returns false if conversion or Set throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DryIoc;
using Fabric.Model.DataObjects;
using Fabric.Services;
using Fabric.ViewModels.JobClock;
using Mobile.Shared;
using Splat;

namespace Mobile.Sync
{
	public class SessionsMigrator
	{
		private readonly IDataService _dataService;
		private readonly Dictionary<string, Session> _sessions;

		public SessionsMigrator()
		{
			_dataService = Ioc.Container.Resolve<IDataService>();
			_sessions = new Dictionary<string, Session>();
		}

		public void AddSession(string id, bool isSent, string timestamp, string clock, string serial, double voltage,
		                       int firmwareVersion, int hardwareVersion, int model)
		{
			try
			{
				// Dictionary.Add throws on a duplicate or null id; the catch logs it, so the first
				// session with that id is kept.
				_sessions.Add(id,
				              new Session
				              {
					              Id = id,
					              IsSent = isSent,
					              Timestamp = timestamp,
					              Clock = clock,
					              Serial = serial,
					              Voltage = voltage,
					              FirmwareVersion = firmwareVersion,
					              HardwareVersion = hardwareVersion,
					              Model = model
				              });
			}
			catch (Exception e)
			{
				LogHost.Default.Error(e, "DASV:" + e.Message);
			}
		}

		/// <summary>
		/// Add an employee record to a session
		/// </summary>
		/// <param name="sessionId">Session to which to add a record</param>
		/// <param name="timestamp">Date/time of the record</param>
		/// <param name="keytabSerial">Serial number of employee's keytab</param>
		public void AddRecord(string sessionId, string timestamp, string keytabSerial)
		{
			// This method has no catch: an unknown session id throws KeyNotFoundException and a
			// bad timestamp throws FormatException to the caller.
			_sessions[sessionId].Records.Add(
				new Record
				{
					Timestamp = DateTime.Parse(timestamp),
					KeytabSerial = keytabSerial,
					Type = Utils.RecordTypeForKeytabSerial(keytabSerial)
				});
		}

		public bool Commit()
		{
			try
			{
				// Select is deferred, so the Guid and date parsing runs only as Set enumerates the
				// sequence; each Records list is passed by reference, not rebuilt.
				_dataService.Session.Set(_sessions.Values.Select(
					s => new Fabric.Model.DataObjects.Session
					{
						Id = Guid.Parse(s.Id),
						IsSent = s.IsSent,
						Timestamp = DateTime.Parse(s.Timestamp),
						Clock = DateTime.Parse(s.Clock),
						Serial = s.Serial,
						Voltage = s.Voltage,
						FirmwareVersion = s.FirmwareVersion,
						HardwareVersion = s.HardwareVersion,
						Model = s.Model,
						Records = s.Records
					}));
				return true;
			}
			catch (Exception e)
			{
				LogHost.Default.Error(e, "DASV:" + e.Message);
				return false;
			}
		}

		/// <summary>
		/// Holds the id and times as strings until Commit parses them, so AddSession itself never
		/// fails on format.
		/// </summary>
		private class Session
		{
			public string Id { get; set; }
			public bool IsSent { get; set; }
			public string Timestamp { get; set; }
			public string Clock { get; set; }
			public string Serial { get; set; }
			public double Voltage { get; set; }
			public int FirmwareVersion { get; set; }
			public int HardwareVersion { get; set; }
			public int Model { get; set; }
			/// <summary>
			/// Created once by the constructor; records are only ever appended to this list.
			/// </summary>
			public List<Record> Records { get; private set; }

			public Session()
			{
				Records = new List<Record>();
			}
		}
	}
}
