/*
 * Static helpers over the data service, which each one resolves again from the Ioc container on
 * every call. They check, remove and mark sessions, and GetUnsentSessionXml builds one session
 * element after another, with no root element, for every session whose IsSent is false.
 * HasUnsentSessions and GetUnsentSessionXml both select sessions by IsSent being false.
 */
using System;
using System.Linq;
using System.Text;
using DryIoc;
using Fabric.Model.DataObjects;
using Fabric.Services;
using Fabric.Services.Data;
using Fabric.Services.Data.Session;
using Mobile.Shared;
using Splat;

namespace Mobile.Sync
{
	public static class SyncHelpers
	{
		public static string GetLibraryVersion()
		{
			var ass = System.Reflection.Assembly.GetExecutingAssembly();
			var assName = ass.GetName();
			// The version of the assembly that holds this class, formatted by Version.ToString.
			return assName.Version.ToString();
		}

		public static bool HasJobClockLE()
		{
			var dataService = Ioc.Container.Resolve<IDataService>();
			return dataService.JobClock.HasJobClockLE();
		}

		public static void RemoveSyncedSessions()
		{
			var dataService = Ioc.Container.Resolve<IDataService>();
			dataService.Session.RemoveSynced();
		}

		public static void SetSessionsSent()
		{
			var dataService = Ioc.Container.Resolve<IDataService>();
			dataService.Session.SetSent();
		}

		public static bool HasUnsentSessions()
		{
			var dataService = Ioc.Container.Resolve<IDataService>();
			return dataService.Session.Get().Any(x => !x.IsSent);
		}

		/// <summary>
		/// Create the xml used to send sessions, including one or more CoC raw events
		/// </summary>
		/// <param name="deviceNickname">From user settings</param>
		/// <param name="appVersion">The audit app version number</param>
		/// <param name="collectorType">Unit and OS types. Example: "DAP Dock  Android 4.3"</param>
		/// <returns>if exception, an empty string</returns>
		public static string GetUnsentSessionXml(string deviceNickname, string appVersion, string collectorType)
		{
			try
			{
				var dataService = Ioc.Container.Resolve<IDataService>();
				var sb = new StringBuilder();
				// With no unsent sessions the result is an empty string, the same value returned
				// on failure.
				foreach (var session in dataService.Session.Get().Where(x => !x.IsSent))
				{
					// A new guid is made on every call instead of using the stored session Id, so
					// building the XML twice for one session gives two different guids.
					sb.Append("<session guid=\"" + Guid.NewGuid().ToString() + "\"");
					// "s" is the sortable pattern yyyy-MM-ddTHH:mm:ss, with no time zone.
					sb.Append(" date=\"" + session.Timestamp.ToString("s") + "\"");
					sb.Append(">");
					// The collector type, app version and serials are inserted as given; only the
					// nickname goes through EncodeForXml.
					sb.Append("<collector type=\"" + collectorType + "\" date=\"" +
					          session.Timestamp.ToString("s") + "\">");
					sb.Append("<name>" + EncodeForXml(deviceNickname) + "</name>");
					sb.Append("<version>" + appVersion + "</version>");
					sb.Append("</collector>");
					sb.Append("<clock type=\"" + TypeNameForJobClock(session.Serial) + "\" date=\"" +
					          session.Clock.ToString("s") + "\">");
					sb.Append("<serialNumber>" + session.Serial + "</serialNumber>");
					// Maps 0 to 3.3 onto 0 to 255 and truncates: 3.0 gives 3.0 / 3.3 * 255 =
					// 231.8, written as 231.
					sb.Append("<voltage>" + ((int)((session.Voltage / 3.3) * 255)) + "</voltage>");
					sb.Append("<firmware>" + session.FirmwareVersion + "</firmware>");
					sb.Append("<model>" + session.Model + "</model>");
					sb.Append("<hardware>" + session.HardwareVersion + "</hardware>");
					sb.Append("</clock>");
					sb.Append("<rawEvents type=\"JobClock\">");
					foreach (var rec in session.Records)
					{
						sb.Append("<rawEvent date=\"" + rec.Timestamp.ToString("s") + "\">");
						sb.Append("<entityID>" + rec.KeytabSerial + "</entityID>");
						sb.Append("</rawEvent>");
					}
					sb.Append("</rawEvents>");
					sb.Append("</session>");
				}
				return sb.ToString();
			}
			catch (Exception e)
			{
				LogHost.Default.Error(e, "DASV:" + e.Message);
				return string.Empty;
			}
		}

		private static string TypeNameForJobClock(string serialNumber)
		{
			// A serial starting with "6" gets one type name and every other serial gets the other;
			// a null serial throws, and the caller's catch logs it.
			if (serialNumber.StartsWith("6", StringComparison.Ordinal))
				return "JobClock Hornet";
			return "JobClock/EX";
		}

		private static string EncodeForXml(string s)
		{
			// Escapes the five XML special characters one at a time and passes every other
			// character through, so Tom & "Jo" becomes Tom &amp; &quot;Jo&quot;.
			var sb = new StringBuilder("");
			for (var i = 0; i < s.Length; i++)
			{
				var c = s[i];
				if (c == '&')
					sb.Append("&amp;");
				else if (c == '"')
					sb.Append("&quot;");
				else if (c == '\'')
					sb.Append("&apos;");
				else if (c == '<')
					sb.Append("&lt;");
				else if (c == '>')
					sb.Append("&gt;");
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
