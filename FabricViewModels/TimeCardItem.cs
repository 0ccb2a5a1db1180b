/*
 * Turns time cards into display data for a date range. Each day from startDate up to, but not
 * including, stopDate gets the records from every card dated that day, sorted by start time and
 * wrapped in a TimeCardItemDay with its own total. Reg, OT1 and OT2 are also summed over the whole
 * range, and the name and freshness text come from the first card only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fabric.Model.DataObjects;
using Fabric.Services;
using Fabric.ViewModels.Extensions;

namespace Fabric.ViewModels
{
	public class TimeCardItem
	{
		public string EmployeeName { get; }
		public string LastUpdated { get; }
		public List<TimeCardItemDay> Days { get; }

		public TimeCardHours RegularHours { get; }
		public TimeCardHours Overtime1Hours { get; }
		public TimeCardHours Overtime2Hours { get; }
		public TimeCardHours TotalHours { get; }

		public string RegularHoursLabel { get; }
		public string Overtime1HoursLabel { get; }
		public string Overtime2HoursLabel { get; }
		public string TotalHoursLabel { get; }

		public TimeCardItem(IEnumerable<TimeCard> timeCards, DateTime startDate, DateTime stopDate, string employeeName, ILocalizationService localizationService, IUserSettings userSettings)
		{
			// One entry per whole day: stopDate is excluded and a fractional day is dropped, so
			// Monday 00:00 to the next Monday 00:00 yields seven days. A stopDate before startDate
			// gives a negative count, which Enumerable.Range rejects.
			var allDays = Enumerable.Range(0, (int)(stopDate - startDate).TotalDays).Select(i => startDate.AddDays(i));

			// This query is lazy, so each Sum below and Days run it again. A record matches only
			// when its calendar date equals the day value exactly, time of day included.
			var recordsByDay = allDays.Select(d => timeCards.SelectMany(t => t.TimeRecords).Where(r => r.Date.Date == d));

			var regularHoursTotal = recordsByDay.Sum(records => records.Sum(record => record.Reg ?? 0));
			var overtime1HoursTotal = recordsByDay.Sum(records => records.Sum(record => record.OT1 ?? 0));
			var overtime2HoursTotal = recordsByDay.Sum(records => records.Sum(record => record.OT2 ?? 0));
			var totalHoursTotal = regularHoursTotal + overtime1HoursTotal + overtime2HoursTotal;

			RegularHours = new TimeCardHours(regularHoursTotal, localizationService);
			TotalHours   = new TimeCardHours(totalHoursTotal, localizationService);
			Overtime1Hours = new TimeCardHours(overtime1HoursTotal, localizationService);
			Overtime2Hours = new TimeCardHours(overtime2HoursTotal, localizationService);

			RegularHoursLabel   = localizationService.Localize("Reg");
			TotalHoursLabel     = localizationService.Localize("Total");
			Overtime1HoursLabel = localizationService.Localize("OT1");
			Overtime2HoursLabel = localizationService.Localize("OT2");

			// Falls back to employeeName when there are no cards or the first card gives no
			// formatted name.
			EmployeeName = timeCards.FirstOrDefault()?.Employee?.FormatName(userSettings) ?? employeeName;
			var lastUpdated = timeCards.FirstOrDefault()?.LastUpdated;
			LastUpdated = lastUpdated.HasValue ? localizationService.Localize("Current as of: {0}", localizationService.DurationSinceTime(lastUpdated.Value)) : null;

			// idx matches the position in allDays, so startDate.AddDays(idx) is that day's date; a
			// day with no records gets a total of 0 rather than null.
			Days = recordsByDay.Select((records, idx) => new TimeCardItemDay(records.OrderBy(r => r.StartTime).Select(record => new TimeCardItemRecord(record, localizationService, userSettings)).ToList(), new TimeCardHours(Total(records), localizationService), startDate.AddDays(idx), localizationService)).ToList();
		}

		double? Total(IEnumerable<TimeRecord> records)
			=> records.Sum(r => (r.Reg ?? 0) + (r.OT1 ?? 0) + (r.OT2 ?? 0));
	}
}
