/*
 * Builds display labels for locations and cost codes from a name and a number, choosing what to
 * show from the "jobsiteShow" or "costCodeShow" user setting. Both public formatters take a title
 * from GetTitle and an optional subtitle from GetSubtitle, and put a non-empty subtitle in
 * parentheses after the title. Join drops null or empty parts. Extension forms of
 * string.IsNullOrEmpty and IsNullOrWhiteSpace are also provided.
 */
using System.Linq;
using Fabric.Services;


namespace Fabric.ViewModels.Utils
{
    public static class StringFormatting
    {
        enum Format
        {
            ShowName = 0,
            ShowId = 1,
            ShowNameThenId = 2,
            ShowIdThenName = 3,
        }

        public static string FormatLocationName(string locationName, string locationNumber, IUserSettings userSettings)
        {
            // Setting values outside 0–3 show the name only.
            var format = (Format)userSettings.GetInt("jobsiteShow", 0);
            var title = GetTitle(locationName, locationNumber, format);
            var subtitle = GetSubtitle(locationName, locationNumber, format);
            // Example with ShowNameThenId, name "Main" and number "7": the title is "Main", the
            // subtitle is "7", and the result is "Main (7)".
            return Join(" ", title, !string.IsNullOrEmpty(subtitle) ? "(" + subtitle + ")" : null);
        }

        public static string FormatCostCodeName(string costCodeName, string costCodeNumber, IUserSettings userSettings)
        {
            var format = (Format)userSettings.GetInt("costCodeShow", 0);
            var title = GetTitle(costCodeName, costCodeNumber, format);
            var subtitle = GetSubtitle(costCodeName, costCodeNumber, format);
            return Join(" ", title, !string.IsNullOrEmpty(subtitle) ? "(" + subtitle + ")" : null);
        }

        public static bool IsNullOrEmpty(this string content)
        {
            return string.IsNullOrEmpty(content);
        }

        public static bool IsNullOrWhiteSpace(this string content)
        {
            return string.IsNullOrWhiteSpace(content);
        }

        private static string GetTitle(string name, string number, Format format)
        {
            if (format == Format.ShowId || format == Format.ShowIdThenName)
            {
                // With no number the name becomes the title, and GetSubtitle returns null for
                // ShowIdThenName, so the name is not repeated.
                return number ?? name;
            }

            return name;
        }

        private static string GetSubtitle(string name, string number, Format format)
        {
            switch (format)
            {
                case Format.ShowNameThenId:
                    return number;
                case Format.ShowIdThenName:
                    return number == null ? null : name;
                default:
                    return null;
            }
        }

        private static string Join(string separator, string a, string b)
        {
            if (a == null && b == null)
            {
                return null;
            }

            return string.Join(separator, new[] { a, b }.Where(n => !string.IsNullOrEmpty(n)));
        }
    }
}
