/*
 * Holds one employee's schedule for display. The constructor stores the schedule, services and
 * button settings, and Update fills the displayed properties from them. Update formats the name
 * through a temporary Employee, so the employee name-format settings apply here too. It then
 * builds one day model per group of shifts, with one sub-item per shift. ShowDetailsButton and
 * DetailsButtonText are not set by the constructor; they must be assigned before Update, since
 * Update copies their current values into each sub-item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fabric.Model.DataObjects;
using Fabric.Services;
using Fabric.ViewModels.Extensions;


namespace Fabric.ViewModels.Schedule
{
    using Schedule = Fabric.Model.DataObjects.Schedule;

    public class ScheduleEmployeeModel
    {
        private readonly ILocalizationService _localizationService;
        private readonly IUserSettings _userSettings;
        private readonly Schedule _schedule;
        private readonly string _clockInButtonText;

        public Guid EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeImage { get; set; }
        public List<ScheduleDayModel> ScheduleDays { get; set; }
        public bool ShowClockInButton { get; set; }
        public string NoScheduleText { get; set; }
        public string LastUpdatedText { get; set; }
        public bool ShowDetailsButton { get; set; }
        public string DetailsButtonText { get; set; }

        public ScheduleEmployeeModel(
            Schedule schedule,
            string clockInButtonText,
            bool showClockInButton,
            string noScheduleText,
            string lastUpdatedText,
            ILocalizationService localizationService,
            IUserSettings userSettings)
        {
            _schedule = schedule;
            _localizationService = localizationService;
            _userSettings = userSettings;
            _clockInButtonText = clockInButtonText;
            NoScheduleText = noScheduleText;
            ShowClockInButton = showClockInButton;
            LastUpdatedText = lastUpdatedText;
        }

        public void Update()
        {
            EmployeeId = _schedule.Employee.Id;
            // The image is cleared to an empty string on every update.
            EmployeeImage = string.Empty;
            EmployeeName = new Employee
            {
                EmployeeNumber = _schedule.Employee.Number,
                EmployeeFirstName = _schedule.Employee.FirstName,
                EmployeeMiddleName = _schedule.Employee.MiddleName,
                EmployeeLastName = _schedule.Employee.LastName,
                EmployeeSuffix = _schedule.Employee.Suffix
            }.FormatName(_userSettings);

            // Shifts are sorted by start date before grouping, so days and each day's sub-items
            // come in chronological order. Each group's first shift, the earliest given the sort,
            // supplies that day's date.
            ScheduleDays = _schedule.Shifts
                .OrderBy(s => s.FromDate)
                .GroupBy(s => s.FromDate.DayOfYear)
                .Select(s => new ScheduleDayModel(
                    s.Select(y =>
                        new ScheduleDaySubItemModel(
                            y,
                            _clockInButtonText,
                            ShowClockInButton,
                            DetailsButtonText,
                            ShowDetailsButton,
                            _localizationService,
                            _userSettings
                        ))
                        .ToList(), s.First().FromDate, _localizationService)).ToList();
        }
    }
}
