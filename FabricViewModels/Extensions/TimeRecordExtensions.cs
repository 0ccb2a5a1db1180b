/*
 * Formats a time record's location and cost code for display by passing its name and number to
 * StringFormatting, which applies the "jobsiteShow" or "costCodeShow" user setting.
 */
namespace Fabric.ViewModels.Extensions
{
    using Fabric.Model.DataObjects;
    using Fabric.Services;
    using Utils;


    internal static class TimeRecordExtensions
    {
        public static string FormatLocationName(this TimeRecord timeRecord, IUserSettings userSettings)
        {
            return StringFormatting.FormatLocationName(timeRecord.LocationName, timeRecord.LocationNumber, userSettings);
        }

        public static string FormatCostCodeName(this TimeRecord timeRecord, IUserSettings userSettings)
        {
            return StringFormatting.FormatCostCodeName(timeRecord.CostCodeName, timeRecord.CostCodeNumber, userSettings);
        }
    }
}
