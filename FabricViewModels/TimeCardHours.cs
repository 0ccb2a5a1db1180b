/*
 * Splits a fractional hour count into whole-hour and minute strings, each with a localized unit
 * label. A missing count shows a localized dash in both value fields.
 */
using System;
using Fabric.Services;

namespace Fabric.ViewModels
{
    public struct TimeCardHours
    {
        public string HoursValue { get; }
        public string HoursLabel { get; }
        public string MinutesValue { get; }
        public string MinutesLabel { get; }

        public TimeCardHours(double? hours, ILocalizationService localizationService)
        {
            if (hours.HasValue)
            {
                var displayHours = Math.Truncate(hours.Value);
                // Minutes are rounded with decimal Math.Round, which rounds to even by default. A
                // rounded 60 carries into the hours: 7.999 gives 59.94, rounded to 60, so the
                // hours become 8 and the minutes 0. A value of 2.5 gives 2 hours and 30 minutes.
                var displayMinutes = (int)Math.Round((decimal)((hours.Value - displayHours) * 60)) / 60;
                var displayMinutesOver = (int)Math.Round((decimal)((hours.Value - displayHours) * 60)) % 60;
                HoursValue = ((int)(displayHours + displayMinutes)).ToString();
                MinutesValue = displayMinutesOver.ToString();
            }
            else
            {
                HoursValue = localizationService.Localize("-");
                MinutesValue = localizationService.Localize("-");
            }

            HoursLabel = localizationService.Localize("h");
            MinutesLabel = localizationService.Localize("m");
        }
    }
}
