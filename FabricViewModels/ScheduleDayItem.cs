/*
 * Groups a day's ScheduleDayModel entries under a header made of the abbreviated weekday,
 * abbreviated month and day number in the user's culture. The item always starts collapsed, and
 * the expand control shows only when the list is non-empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Fabric.Services;

namespace Fabric.ViewModels
{
	public class ScheduleDayItem
	{
		public List<ScheduleDayModel> Shifts { get; }
		public string DayHeaderTextLeft { get; }
		public bool IsExpandVisible { get; }
		public bool IsExpanded { get; set; }

        public ScheduleDayItem(List<ScheduleDayModel> shifts,
                               DateTime workDate,
                               ILocalizationService localizationService)
        {
            Shifts = shifts;
            IsExpanded = false;

            CultureInfo cultureInfo = localizationService.GetCultureForUser();

            DayHeaderTextLeft = workDate.ToString("ddd MMM d", cultureInfo);
            IsExpandVisible = Shifts.Count > 0;
        }
	}
}
