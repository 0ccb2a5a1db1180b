/*
 * Holds one day's schedule entries with a culture-formatted day header and a collapsed initial
 * state, and produces a localized shift count. The expand control is offered only when at least
 * one shift exists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Fabric.Services;

namespace Fabric.ViewModels
{
	public class ScheduleDayModel
	{
		private ILocalizationService _localizationService;

		public List<ScheduleDaySubItemModel> Shifts { get; }
		public string DayHeaderTextLeft { get; }
		public bool IsExpandVisible { get; }
		public bool IsExpanded { get; set; }

		public ScheduleDayModel(List<ScheduleDaySubItemModel> shifts,
		                        DateTime workDate,
		                        ILocalizationService localizationService)
		{
            _localizationService = localizationService;

			Shifts = shifts;
			IsExpanded = false;

			CultureInfo cultureInfo = localizationService.GetCultureForUser();

			DayHeaderTextLeft = workDate.ToString("ddd MMM d", cultureInfo);
			IsExpandVisible = Shifts.Count > 0;
		}

		/// <summary>
		/// Uses the fixed "1 shift" text for exactly one shift and the "{0} shifts" template
		/// otherwise, so 0 gives "0 shifts".
		/// </summary>
		public string ShiftCountString()
		{
			int count = Shifts.Count;
			if (count == 1)
			{
				return _localizationService.Localize("1 shift");
			}

			return _localizationService.Localize("{0} shifts", count);
		}
	}
}
