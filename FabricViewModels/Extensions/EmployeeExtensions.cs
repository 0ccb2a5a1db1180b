/*
 * Builds an employee's display label from two integer user settings: one picks whether the name,
 * the employee number or both appear, and the other picks first-name-first or last-name-first
 * order. FormatName takes a title from GetTitle and an optional subtitle from GetSubtitle, both of
 * which fall back on GetFormattedName. It then puts a non-empty subtitle in parentheses after the
 * title. Join drops null or empty parts, so missing name pieces leave no stray separators.
 */
using Fabric.Model.DataObjects;
using Fabric.Services;
using System.Linq;
using Fabric.ViewModels.Utils;


namespace Fabric.ViewModels.Extensions
{
    internal static class EmployeeExtensions
    {
        enum Format
        {
            ShowName = 0,
            ShowId = 1,
            ShowNameThenId = 2,
            ShowIdThenName = 3,
        }

        enum DisplayOrder
        {
            NameLastThenFirst = 0,
            NameFirstThenLast = 1,
        }

        public static string FormatName(this Employee employee, IUserSettings userSettings)
        {
            // Values outside 0–3 cast to an unnamed Format and take the name-only paths below.
            var format = (Format) userSettings.GetInt("employeeShow", 0);
            var displayOrder = (DisplayOrder) userSettings.GetInt("employeeDisplayOrder", 0);
            var title = GetTitle(employee, format, displayOrder);
            var subtitle = GetSubtitle(employee, format, displayOrder);
            // Example with ShowIdThenName, the default last-then-first order, number "42", first
            // name "Ann" and last name "Lee": the title is "42", the subtitle is "Lee, Ann", and
            // the result is "42 (Lee, Ann)".
            return Join(" ", title, !string.IsNullOrEmpty(subtitle) ? "(" + subtitle + ")" : null);
        }

        private static string GetTitle(Employee employee, Format format, DisplayOrder displayOrder)
        {
            if (format == Format.ShowId || format == Format.ShowIdThenName)
            {
                // A missing number makes the name the title; GetSubtitle then returns null for
                // ShowIdThenName, so the name is not shown twice.
                return employee.EmployeeNumber ?? GetFormattedName(employee, displayOrder);
            }

            return GetFormattedName(employee, displayOrder);
        }

        private static string GetSubtitle(Employee employee, Format format, DisplayOrder displayOrder)
        {
            switch (format)
            {
                case Format.ShowNameThenId:
                    return employee.EmployeeNumber;
                case Format.ShowIdThenName:
                    return employee.EmployeeNumber == null ? null : GetFormattedName(employee, displayOrder);
                default:
                    return null;
            }
        }

        private static string GetFormattedName(Employee employee, DisplayOrder displayOrder)
        {
            var firstName = Join(" ", employee.EmployeeFirstName, employee.EmployeeMiddleName);
            var lastName = Join(" ", employee.EmployeeLastName, employee.EmployeeSuffix);

            switch (displayOrder)
            {
                // Any order value other than 0, including out-of-range values, gives first and
                // middle name followed by last name and suffix.
                default: // NameFirstTheLast
                    return Join(" ", firstName, lastName);
                case DisplayOrder.NameLastThenFirst:
                    return Join(", ", lastName, firstName);
            }
        }

        private static string Join(string separator, string a, string b)
        {
            // Two nulls give null, but a null with an empty string gives an empty string, which
            // FormatName's IsNullOrEmpty check also treats as absent.
            if (a == null && b == null)
            {
                return null;
            }

            return string.Join(separator, new[] { a, b }.Where(n => !string.IsNullOrEmpty(n)));
        }
    }
}
