using System;
using System.Globalization;

namespace Fabric.Services
{
    /// <summary>
    /// Formats text, times and dates in the employee's language (the employeeLanguage setting:
    /// 0 English, 1 Spanish, 2 French). Text is formatted with its arguments as given; the app has
    /// no translations of its own.
    /// </summary>
    public class LocalizationService : ILocalizationService
    {
        private readonly IUserSettings _userSettings;
        private readonly IDateTimeService _dateTimeService;

        public LocalizationService(IUserSettings userSettings, IDateTimeService dateTimeService)
        {
            _userSettings = userSettings;
            _dateTimeService = dateTimeService;
        }

        public string Localize(string s, params object[] args)
        {
            return args == null || args.Length == 0 ? s : string.Format(GetCultureForUser(), s, args);
        }

        /// <summary>
        /// How long ago the time was, in the largest whole unit: "just now", "5 minutes ago",
        /// "2 hours ago", "3 days ago".
        /// </summary>
        public string DurationSinceTime(DateTime dateTime)
        {
            var elapsed = _dateTimeService.Now - dateTime;
            if (elapsed.TotalMinutes < 1) return Localize("just now");
            if (elapsed.TotalHours < 1) return Ago((int)elapsed.TotalMinutes, "minute");
            if (elapsed.TotalDays < 1) return Ago((int)elapsed.TotalHours, "hour");
            return Ago((int)elapsed.TotalDays, "day");
        }

        public string PreciseTimeWithDate(DateTime dateTime)
        {
            return dateTime.ToString("G", GetCultureForUser());
        }

        /// <summary>
        /// "Today", "Yesterday" or "Tomorrow", else the long date.
        /// </summary>
        public string FriendlyDate(DateTime date)
        {
            switch ((date.Date - _dateTimeService.Now.Date).Days)
            {
                case 0: return Localize("Today");
                case -1: return Localize("Yesterday");
                case 1: return Localize("Tomorrow");
                default: return date.ToString("D", GetCultureForUser());
            }
        }

        public CultureInfo GetCultureForUser()
        {
            switch (_userSettings.GetInt(UserSettingsKeys.EmployeeLanguage, 0))
            {
                case 1: return CultureInfo.GetCultureInfo("es-US");
                case 2: return CultureInfo.GetCultureInfo("fr-CA");
                default: return CultureInfo.GetCultureInfo("en-US");
            }
        }

        private string Ago(int count, string unit)
        {
            return count == 1 ? Localize($"1 {unit} ago") : Localize($"{{0}} {unit}s ago", count);
        }
    }
}
