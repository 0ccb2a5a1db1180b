/*
 * Flattens a Shift into display strings and raw location and cost code fields for one row of a
 * day's schedule. The constructor formats the start and end times in the user's culture and builds
 * the location and cost code labels through StringFormatting. It also picks the cost code name for
 * the employee's language and copies the button texts and visibility flags supplied by the caller.
 */
using System;
using Fabric.Model.DataObjects;
using Fabric.Services;
using Fabric.ViewModels.Utils;

namespace Fabric.ViewModels
{
	public class ScheduleDaySubItemModel
	{
		public string DateTimeText { get; set; }
		public string LocationText { get; set; }
		public string CostCodeText { get; set; }

		public bool ShowClockInButton { get; set; }
		public string ClockInButtonText { get; set; }

		public bool ShowDetailsButton { get; set; }
		public string DetailsButtonText { get; set; }

		public Guid LocationId { get; set; }
		public string LocationName { get; set; }
		public Guid CostCodeId { get; set; }
		public string CostCodeName { get; set; }

		public string LocationAddressLine1 { get; set; }
		public string LocationAddressLine2 { get; set; }
		public string LocationCity { get; set; }
		public string LocationState { get; set; }
		public string LocationZipCode { get; set; }
		public double? LocationLatitude { get; set; }
		public double? LocationLongitude { get; set; }

		public ScheduleDaySubItemModel(Shift shift,
		                               string clockInButtonText,
		                               bool showClockInButton,
		                               string detailsButtonText,
		                               bool showDetailsButton,
		                               ILocalizationService localizationService,
		                               IUserSettings userSettings)
		{
			var cultureInfo = localizationService.GetCultureForUser();

			var from = shift.FromDate.ToString("t", cultureInfo) ??
			           localizationService.Localize("?");

			var to = shift.ToDate.ToString("t", cultureInfo) ??
			         localizationService.Localize("?");

            DateTimeText = localizationService.Localize("{0} – {1}", from, to);

            LocationText = StringFormatting.FormatLocationName(shift.Location.Name, shift.Location.Number, userSettings);
			LocationName = shift.Location.Name;
			LocationId = shift.Location.Id;
			// The address fields use null-conditional access, so a location without an address
			// leaves all seven address properties null.
			LocationAddressLine1 = shift.Location?.Address?.AddressLine1;
			LocationAddressLine2 = shift.Location?.Address?.AddressLine2;
			LocationCity = shift.Location?.Address?.City;
			LocationState = shift.Location?.Address?.State;
			LocationZipCode = shift.Location?.Address?.Zip;
			LocationLatitude = shift.Location?.Address?.Latitude;
			LocationLongitude = shift.Location?.Address?.Longitude;

			// The stored employeeLanguage integer defaults to English when unset. Spanish and
			// French fall back to the English name when their translation is null, and a value
			// matching none of the three cases leaves CostCodeName null.
			switch ((LocalizationConstants.Language)userSettings.GetInt("employeeLanguage", (int)LocalizationConstants.Language.ENGLISH))
			{
				case LocalizationConstants.Language.ENGLISH:
					CostCodeName = shift.CostCode.Name;
					break;
				case LocalizationConstants.Language.SPANISH:
					CostCodeName = shift.CostCode.NameSpanish ?? shift.CostCode.Name;
					break;
				case LocalizationConstants.Language.FRENCH:
					CostCodeName = shift.CostCode.NameFrench ?? shift.CostCode.Name;
					break;
			}

			// Built from the language-specific CostCodeName, so this line must come after the
			// switch.
			CostCodeText = StringFormatting.FormatCostCodeName(CostCodeName, shift.CostCode.Number, userSettings);
			CostCodeId = shift.CostCode.Id;

			ShowClockInButton = showClockInButton;
			ClockInButtonText = clockInButtonText;

			ShowDetailsButton = showDetailsButton;
			DetailsButtonText = detailsButtonText;
		}
	}
}
