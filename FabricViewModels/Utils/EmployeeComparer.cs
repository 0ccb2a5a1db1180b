/*
 * Orders employees by a field chosen from the "employeeSortBy" user setting: last name, first
 * name, or employee number with last name as the fallback. The setting is read on every
 * comparison, so a changed setting applies on the next sort.
 */
using System.Collections.Generic;
using Fabric.Model.DataObjects;
using Fabric.Services;


namespace Fabric.ViewModels.Utils
{
    public class EmployeeComparer : IComparer<Employee>
    {
        enum SortOrder
        {
            LastName = 0,
            FirstName = 1,
            Id = 2,
        }

        private readonly IUserSettings _userSettings;

        public EmployeeComparer(IUserSettings userSettings)
        {
            _userSettings = userSettings;
        }

        public int Compare(Employee x, Employee y)
        {
            // A null on either side makes the pair compare equal.
            if (x == null || y == null)
            {
                return 0;
            }

            switch ((SortOrder)_userSettings.GetInt("employeeSortBy", 0))
            {
                case SortOrder.LastName:
                    return string.Compare(x.EmployeeLastName, y.EmployeeLastName);
                case SortOrder.FirstName:
                    return string.Compare(x.EmployeeFirstName, y.EmployeeFirstName);
                case SortOrder.Id:
                    return string.Compare(x.EmployeeNumber ?? x.EmployeeLastName, y.EmployeeNumber ?? y.EmployeeLastName);
            }

            // Unknown setting values sort by last name.
            return string.Compare(x.EmployeeLastName, y.EmployeeLastName);
        }
    }
}
