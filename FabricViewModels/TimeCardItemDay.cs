/*
 * Holds one day's records, its header text and total hours, and flags whether the row can expand
 * and whether any record has problems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fabric.Services;

namespace Fabric.ViewModels
{
    public class TimeCardItemDay
	{
		public List<TimeCardItemRecord> Records { get; }
		public string DayHeaderTextLeft { get; }
		public TimeCardHours DayHours { get; }

		public bool IsExpandVisible { get; }

		public bool IsExpanded { get; set; }
		public bool HasProblems { get; set; }

		public TimeCardItemDay(List<TimeCardItemRecord> records, TimeCardHours totalHours, DateTime workDate, ILocalizationService localizationService)
		{
			Records = records;

			IsExpanded = false;

			var cultureInfo = localizationService.GetCultureForUser();

			// Abbreviated weekday, month and day in the user's culture, such as Mon Jan 5 for
			// en-US.
			DayHeaderTextLeft = workDate.ToString("ddd MMM d", cultureInfo);
			DayHours = totalHours;

			IsExpandVisible = records.Count > 0;

			HasProblems = Records != null && Records.Any(i => i.HasProblems);
		}
	}
}
