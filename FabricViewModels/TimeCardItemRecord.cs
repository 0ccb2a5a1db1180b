/*
 * Turns one TimeRecord into display fields: location and cost code with localized fallbacks, each
 * hour kind and their sum as TimeCardHours, localized labels, and a start–stop range in the user's
 * short time format.
 */
using Fabric.Model.DataObjects;
using Fabric.Services;
using Fabric.ViewModels.Extensions;

namespace Fabric.ViewModels
{
	public class TimeCardItemRecord
	{
		public string LocationName { get; }
		public string CostCodeName { get; }
		public TimeCardHours TotalHours { get; }

		public TimeCardHours RegularHours { get; }
		public TimeCardHours Overtime1Hours { get; }
		public TimeCardHours Overtime2Hours { get; }

		public string RegularHoursLabel { get; }
		public string Overtime1HoursLabel { get; }
		public string Overtime2HoursLabel { get; }
		public string TotalHoursLabel { get; }

		public string TimeText { get; }

		public bool IsExpanded { get; set; }
		public bool HasProblems { get; }

		public TimeCardItemRecord(TimeRecord timeRecord, ILocalizationService localizationService, IUserSettings userSettings)
		{
			HasProblems = timeRecord.HasProblems;
			IsExpanded = false;

			LocationName = timeRecord.FormatLocationName(userSettings) ?? localizationService.Localize("No Location");
			CostCodeName = timeRecord.FormatCostCodeName(userSettings) ?? localizationService.Localize("No Cost Code");

			// Null only when all three kinds are null; otherwise missing parts count as zero, e.g.
			// Reg 8, OT1 null and OT2 1.5 give 9.5.
			double? totalHours = (timeRecord.Reg != null || timeRecord.OT1 != null || timeRecord.OT2 != null)
									? timeRecord.Reg.GetValueOrDefault() + timeRecord.OT1.GetValueOrDefault() + timeRecord.OT2.GetValueOrDefault()
									: (double?)null;

			TotalHours = new TimeCardHours(totalHours, localizationService);
			// Each kind keeps its own null, unlike the day and range totals in TimeCardItem, which
			// turn an empty sum into 0.
			RegularHours = new TimeCardHours(timeRecord.Reg, localizationService);
			Overtime1Hours = new TimeCardHours(timeRecord.OT1, localizationService);
			Overtime2Hours = new TimeCardHours(timeRecord.OT2, localizationService);

			RegularHoursLabel = localizationService.Localize("Reg");
			TotalHoursLabel = localizationService.Localize("Total");
			Overtime1HoursLabel = localizationService.Localize("OT1");
			Overtime2HoursLabel = localizationService.Localize("OT2");

			var culture = localizationService.GetCultureForUser();

			// A missing start or stop shows as the localized question mark, so a record without
			// StopTime reads like 8:00 AM – ? in en-US.
			var startTimeText = timeRecord.StartTime?.ToString("t", culture) ?? localizationService.Localize("?");
			var stopTimeText = timeRecord.StopTime?.ToString("t", culture) ?? localizationService.Localize("?");

			TimeText = localizationService.Localize("{0} – {1}", startTimeText, stopTimeText);
		}
	}
}
