/*
 * Drives a schedule screen that shows the shifts of one or more chosen employees for the next
 * seven days, with clock-in and shift-detail actions. The constructor fixes the week start day,
 * the clock-in permission and the labels. InitialUpdate restores the employee selection from the
 * persistent cache, or falls back to the signed-in employee, and then calls Fetch. Fetch requests
 * schedules through the data service and passes them to Update, which builds one
 * ScheduleEmployeeModel per selected employee into Items. The employee chooser's answer comes back
 * through ScreenDismissed, which rebuilds SelectedEmployees, caches it and fetches again, while
 * the shared IsLoading flag keeps Fetch and ChooseEmployees from acting during a pending request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fabric.Extensions;
using Fabric.Model.DataObjects;
using Fabric.Services;
using Fabric.ViewModels.Extensions;
using Fabric.ViewModels.Schedule;
using Fabric.ViewModels.Utils;
using Newtonsoft.Json;
using ReactiveUI;
using Splat;
using Constants = Fabric.ViewModels.Utils.Constants;

namespace Fabric.ViewModels
{
    public class ScheduleViewModel : BaseViewModel, IListableViewModel<ScheduleEmployeeModel>
    {
        /// <summary>
        /// Persistent-cache key for the selected employee Guids; ScreenDismissed writes it and
        /// InitialUpdate reads it.
        /// </summary>
        public const string EmployeeIdsKey = "ScheduleViewModel.EmployeeIdsKey";
        /// <summary>
        /// Persistent-cache key for the JSON array of per-employee data strings, stored in the same
        /// order as the ids under EmployeeIdsKey.
        /// </summary>
        public const string EmployeeDataKey = "ScheduleViewModel.EmployeeDataKey";

        readonly IAnalyticsService _analyticsService;
        readonly IConnectivityService _connectivityService;
        readonly IDataService _dataService;
        readonly IDateTimeService _dateTimeService;
        readonly INotificationService _notificationService;
        readonly ISessionService _sessionService;
        readonly IUserSettings _userSettings;
        /// <summary>
        /// Day the week begins on, read once from user settings; Fetch uses it to anchor the
        /// requested date range.
        /// </summary>
        readonly System.DayOfWeek _startDayOfWeek;

        public RelayCommand ReloadCommand { get; }
        public RelayCommand<ClockInParameters> ClockInCommand { get; }
        public RelayCommand<ShiftDetailsParameters> ShowDetailsCommand { get; }
        public RelayCommand ChooseEmployeesCommand { get; }

        /// <summary>
        /// Set at the start of Fetch and cleared when Update finishes or the request fails or
        /// completes; while it is set, Fetch and ChooseEmployees return without doing anything.
        /// </summary>
        private bool _isLoading;
        public bool IsLoading
        {
            get => _isLoading;
            set => this.RaiseAndSetIfChanged(ref _isLoading, value);
        }

        /// <summary>
        /// Set only in the constructor from the permission check; Update further limits clock-in to
        /// the signed-in employee's own row.
        /// </summary>
        private bool _canClockIn;
        public bool CanClockIn
        {
            get => _canClockIn;
            set => this.RaiseAndSetIfChanged(ref _canClockIn, value);
        }

        private string _clockInText;
        public string ClockInText
        {
            get => _clockInText;
            set => this.RaiseAndSetIfChanged(ref _clockInText, value);
        }

        private string _dateRangeText;
        public string DateRangeText
        {
            get => _dateRangeText;
            set => this.RaiseAndSetIfChanged(ref _dateRangeText, value);
        }

        public ObservableList<ScheduleEmployeeModel> Items { get; private set; }

        /// <summary>
        /// Employees whose schedules are requested; InitialUpdate and ScreenDismissed rebuild it,
        /// sorted by EmployeeComparer with the signed-in employee moved to the front.
        /// </summary>
        public IList<Employee> SelectedEmployees { get; set; }

        public ScheduleViewModel(IAnalyticsService analyticsService, IConnectivityService connectivityService, IDataService dataService, IDateTimeService dateTimeService, ILocalizationService localizationService,
            ISessionService sessionService, INotificationService notificationService, IUserSettings userSettings) : base(localizationService, sessionService)
        {
            _analyticsService = analyticsService;
            _connectivityService = connectivityService;
            _dataService = dataService;
            _dateTimeService = dateTimeService;
            _notificationService = notificationService;
            _sessionService = sessionService;
            _userSettings = userSettings;

            // Enum.Parse throws if the stored setting is not a DayOfWeek name, so a bad value
            // fails construction; with no setting the week starts on Sunday.
            _startDayOfWeek = (System.DayOfWeek)Enum.Parse(typeof(System.DayOfWeek), _userSettings.GetString("startDayOfWeek", "Sunday"));

            ReloadCommand = new RelayCommand(Reload);
            ClockInCommand = new RelayCommand<ClockInParameters>(ClockIn);
            ShowDetailsCommand = new RelayCommand<ShiftDetailsParameters>(ShowDetails);
            ChooseEmployeesCommand = new RelayCommand(ChooseEmployees);
            Items = new ObservableList<ScheduleEmployeeModel>();
            ClockInText = L("Clock in").ToUpper();
            Title = L("Schedules");

            // The label covers seven calendar days counting today: if today is the 3rd, it reads
            // from the 3rd to the 9th, formatted with the user's culture.
            var now = DateTime.Now;
            var weekEnd = now.AddDays(6);
            var locale = _localizationService.GetCultureForUser();
            DateRangeText = L("{0} – {1}", now.Date.ToString("MMM d", locale), weekEnd.ToString("MMM d", locale));

            // Clock-in is offered only when the stored permissions share a bit with this fixed
            // mask; with no stored permissions the default 0 leaves CanClockIn false.
            if ((_userSettings.GetLong("employeePermissions", 0) & 536870912L) != 0)
            {
                CanClockIn = true;
            }
        }

        public override void InitialUpdate()
        {
            base.InitialUpdate();

            // Being offline only records an analytics event; loading still goes ahead, and a
            // failed request is handled in Fetch's error lambda.
            if (!_connectivityService.HasConnectivity)
            {
                _analyticsService.Custom(AnalyticsService.Feature.Schedule, AnalyticsService.Property.Screen,
                    AnalyticsService.Value.ShowOffline);
            }

            // Both cached values are needed to rebuild an earlier selection; if either is missing,
            // the screen starts with only the signed-in employee.
            var selectedEmployeeIds = _persistentCache.GetGuids(EmployeeIdsKey);
            var selectedEmployeeData = _persistentCache.GetString(EmployeeDataKey);

            Console.WriteLine($"ScheduleViewModel.InitialUpdate: {EmployeeIdsKey}: {selectedEmployeeIds}");
            Console.WriteLine($"ScheduleViewModel.InitialUpdate: ScheduleViewModel.EmployeeDataKey: {selectedEmployeeData}");

            if (selectedEmployeeIds == null || selectedEmployeeData == null)
            {
                // Fallback selection: the session's employee id plus its data string from user
                // settings, which CreateEmployee turns into name fields, or into an id-only entry
                // when the string is null.
                SelectedEmployees = new List<Employee>
                {
                    CreateEmployee(_sessionService.CurrentSession.EmployeeId,
                        _userSettings.GetString("employeeData", null))
                };
            }
            else
            {
                // The cached data is a JSON string array written by ScreenDismissed, with one
                // entry per id in the same order.
                var nameList = selectedEmployeeData == null
                    ? null
                    : JsonConvert.DeserializeObject<string[]>(selectedEmployeeData);

                Console.WriteLine($"ScheduleViewModel.InitialUpdate: nameList: {string.Join(",", nameList)}");

                UpdateSelectedEmployees(selectedEmployeeIds, nameList);
            }

            // Runs after SelectedEmployees is set, because Fetch builds its request from that
            // list.
            Fetch();
        }

        public override void Bind()
        {
            base.Bind();

            // Logs a screen-shown event every time the view binds, not only on first load.
            _analyticsService.Show(AnalyticsService.Feature.Schedule);
        }

        private void Reload()
        {
            // Calls the same Fetch as on load; the IsLoading guard inside Fetch ignores the tap if
            // a request is already running.
            _analyticsService.Tap(AnalyticsService.Feature.Schedule, AnalyticsService.Property.ReloadButton);

            Fetch();
        }

        private void ClockIn(ClockInParameters clockInParameters)
        {
            _analyticsService.Tap(AnalyticsService.Feature.Schedule, AnalyticsService.Property.ClockInButton);

            // An offline tap is only logged; the clock-in screen is still presented.
            if (!_connectivityService.HasConnectivity)
            {
                _analyticsService.Custom(AnalyticsService.Feature.Schedule, AnalyticsService.Property.ClockInButton,
                    AnalyticsService.Value.ClockInOffline);
            }

            // Passes the shift's location and cost code to the clock-in screen, with the Guids
            // converted to strings and this screen's analytics feature name included.
            var extras = new Extras();
            extras.Put("jobsiteName", clockInParameters.LocationName);
            extras.Put("jobsiteGuid", clockInParameters.LocationId.ToString());
            extras.Put("activityName", clockInParameters.CostCodeName);
            extras.Put("activityGuid", clockInParameters.CostCodeId.ToString());
            extras.Put("clockInAnalyticsFeature", AnalyticsService.Feature.Schedule.StringValueOf());
            extras.Put("enableInsideGeofence", true);
            _navigationService.Present(Id, Screen.ClockIn, extras);
        }

        private void ShowDetails(ShiftDetailsParameters shiftDetailsParameters)
        {
            _analyticsService.Tap(AnalyticsService.Feature.ShiftDetails, AnalyticsService.Property.ShiftDetailsButton);

            // As with clock-in, being offline only adds an analytics event; the details screen
            // still opens.
            if (!_connectivityService.HasConnectivity)
            {
                _analyticsService.Custom(AnalyticsService.Feature.ShiftDetails, AnalyticsService.Property.ShiftDetailsButton,
                    AnalyticsService.Value.ShowOffline);
            }

            var extras = new Extras();
            extras.Put(Constants.ExtraKeys.LocationName, shiftDetailsParameters.LocationName);
            extras.Put(Constants.ExtraKeys.AddressLine1, shiftDetailsParameters.AddressLine1);
            extras.Put(Constants.ExtraKeys.AddressLine2, shiftDetailsParameters.AddressLine2);
            extras.Put(Constants.ExtraKeys.LocationCity, shiftDetailsParameters.LocationCity);
            extras.Put(Constants.ExtraKeys.LocationState, shiftDetailsParameters.LocationState);
            extras.Put(Constants.ExtraKeys.LocationZipCode, shiftDetailsParameters.LocationZipCode);
            // Missing coordinates are sent as 0.0, so the extras always carry a double for
            // ShiftDetailsViewModel to read.
            extras.Put(Constants.ExtraKeys.LocationLatitude, shiftDetailsParameters.LocationLatitude ?? 0.0);
            extras.Put(Constants.ExtraKeys.LocationLongitude, shiftDetailsParameters.LocationLongitude ?? 0.0);
            _navigationService.Present(Id, Screen.ShiftDetails, extras);
        }

        private void ChooseEmployees()
        {
            // Ignored while a fetch is running, so the selection cannot change under a pending
            // request.
            if (IsLoading)
                return;

            var extras = new Extras();
            // The chooser receives the ids of the current selection under SelectedGuids; its
            // answer arrives later in ScreenDismissed.
            extras.Put("returnEmployeeDetail", true);
            var selectedGuids = SelectedEmployees.Select(p => p.EmployeeId)?.ToList();
            if (selectedGuids != null)
                extras.Put(Constants.ExtraKeys.SelectedGuids, selectedGuids);
            _navigationService.Present(Id, Screen.EmployeeChooser, extras);
        }

        private void Fetch()
        {
            // A second call while a request is pending is dropped, not queued.
            if (IsLoading)
                return;

            IsLoading = true;

            // The week start comes from the date service's current time and the configured start
            // day; the request then carries today, that start plus 14 days, and the start itself.
            var start = _dateTimeService.Now.StartOfWeek(_startDayOfWeek);
            // Maps each selected Employee to the EmployeeV2 shape the schedule request takes,
            // copying the id, name parts and number.
            var employees = SelectedEmployees.Select(x => new EmployeeV2
            {
                Id = x.EmployeeId,
                FirstName = x.EmployeeFirstName,
                LastName = x.EmployeeLastName,
                MiddleName = x.EmployeeMiddleName,
                Suffix = x.EmployeeSuffix,
                Number = x.EmployeeNumber
            }).ToList();

            // Update receives the schedules, and both the error lambda and the final lambda clear
            // IsLoading so that later fetches are not blocked.
            O(_dataService.Schedule.Request(employees, DateTime.Today, start.AddDays(14), start).Execute(Update, e =>
            {
                LogHost.Default.Error("SHVM:Fetch failed (" + (_connectivityService.HasConnectivity ? "network ok" : "no network") + ")");

                // Only a ServiceException produces a snackbar, worded by the current connectivity;
                // any other error is logged and just ends loading.
                if (e is ServiceException)
                {
                    var message =
                        _connectivityService.HasConnectivity ?
                            _localizationService.Localize("There was a problem, try again.") :
                            _localizationService.Localize("Internet not available.");

                    _navigationService.ShowSnackbar(message);
                }

                IsLoading = false;

            }, () => IsLoading = false));
        }

        private void Update(IEnumerable<Fabric.Model.DataObjects.Schedule> schedules)
        {
            try
            {
                // Rows show shifts from today through six days later, the same seven days as
                // DateRangeText.
                var thisEmployeeId = _sessionService.CurrentSession.EmployeeId;
                var scheduleStart = DateTime.Today;
                var scheduleEnd = scheduleStart.AddDays(6);

                // Builds one row per selected employee in EmployeeComparer order and matches each
                // to its schedule by employee id; an employee missing from the result still gets a
                // placeholder row.
                var data = SelectedEmployees
                        .OrderBy(e => e, new EmployeeComparer(_userSettings))
                        .Select(emp =>
                {
                    ScheduleEmployeeModel detail = null;

                    var schedule = schedules.FirstOrDefault(s => s.Employee.Id == emp.EmployeeId);
                    var detailsText = L("Details").ToUpper();
                    if (schedule != null)
                    {
                        // Replaces the schedule's own Shifts list with the shifts that start on or
                        // after today and end on or before the sixth day after. For example, on a
                        // Monday a shift running from Sunday night into the next Monday is
                        // dropped.
                        schedule.Shifts = schedule.Shifts.Where(s =>
                            s.FromDate.Date >= scheduleStart && s.ToDate.Date <= scheduleEnd)
                            .ToList();

                        var noShifts = L("No schedule to display");
                        var lastUpdated = _localizationService.Localize("Current as of: {0}", _localizationService.PreciseTimeWithDate(schedule.LastUpdated));
                        // The clock-in button appears only on the signed-in employee's own row,
                        // and only if the constructor's permission check passed.
                        var canClockInEmployee = CanClockIn && schedule.Employee.Id == thisEmployeeId;

                        detail = new ScheduleEmployeeModel(schedule, ClockInText, canClockInEmployee, noShifts, lastUpdated, _localizationService, _userSettings)
                        {
                            ShowDetailsButton = true,
                            DetailsButtonText = detailsText
                        };

                        detail.Update();
                    }
                    else
                    {
                        // **Edge Case** No schedules exist for the specified employee(s) for this Date Range, Display the Employee's shift information ONLY with no Clock Action Buttons.
                        // Messaging to the user is
                        // 1. Schedules are not available
                        // 2. Details are not available
                        var noShifts = L("Schedule not available while offline");
                        var lastUpdated = string.Empty;

                        // Placeholder row: an empty Schedule with the id and formatted name set
                        // directly, no clock-in, the details button hidden and no days listed.
                        detail = new ScheduleEmployeeModel(new Fabric.Model.DataObjects.Schedule(), ClockInText, false, noShifts, lastUpdated, _localizationService, _userSettings)
                        {
                            DetailsButtonText = detailsText,
                            ShowDetailsButton = false,
                            EmployeeId = emp.EmployeeId,
                            EmployeeName = emp.FormatName(_userSettings),
                            EmployeeImage = null,
                            ScheduleDays = new List<ScheduleDayModel>()
                        };

                    }

                    return detail;
                }).ToList();

                // Ensure current user stays at top of list if exists
                var toMain = data.FirstOrDefault(x => x.EmployeeId == thisEmployeeId);
                // Moves the signed-in employee's row to index 0 after sorting; if that employee
                // was not selected, the sorted order stands.
                if (toMain != null)
                {
                    data.Remove(toMain);
                    data.Insert(0, toMain);
                }

                // The whole list is swapped inside one begin/commit pair rather than item by item.
                Items.BeginUpdate();

                Items.Set(data);

                Items.CommitUpdate();
            }
            finally
            {
                // Clearing IsLoading in finally means an exception while building rows cannot
                // block every later Fetch.
                IsLoading = false;
            }
        }

        public override void ScreenDismissed(Screen screen, string strExtras)
        {
            base.ScreenDismissed(screen, strExtras);

            var extras = new Extras(strExtras);

            // Only the employee chooser's result is handled here; other dismissed screens reach
            // only the base class.
            if (screen == Screen.EmployeeChooser)
            {
                // Ids and names arrive as parallel lists, and UpdateSelectedEmployees pairs them
                // by position.
                var employeeIds = extras.GetGuidList("employeeIds");
                var employeeNames = extras.GetStringList("employeeNames");

                UpdateSelectedEmployees(employeeIds, employeeNames);

                // Save the selected employees in the persistent cache
                var employeeData = JsonConvert.SerializeObject(employeeNames);

                // Caching both lists lets InitialUpdate restore this selection when the screen is
                // next created.
                _persistentCache.Put(EmployeeIdsKey, employeeIds);
                _persistentCache.Put(EmployeeDataKey, employeeData);

                // A custom analytics event marks a selection of more than one employee.
                if (SelectedEmployees.Count > 1)
                {
                    _analyticsService.Custom(AnalyticsService.Feature.Schedule, AnalyticsService.Property.EmployeeSelector, AnalyticsService.Value.MultipleFromOwn);
                }

                // Fetch runs for the new selection through Reload, which also records a
                // reload-button tap event.
                Reload();
            }
        }

        private void SelectCurrentEmployee()
        {
            // Ensure current user stays at top of list if exists
            var thisEmployeeId = _sessionService.CurrentSession.EmployeeId;
            // Matches on the session's employee id; if no entry matches, or SelectedEmployees is
            // null, nothing moves.
            var toMain = SelectedEmployees? .FirstOrDefault(x => x.EmployeeId == thisEmployeeId);
            if (toMain != null)
            {
                // Remove followed by Insert at 0 shifts the other entries down one place and keeps
                // their relative order.
                SelectedEmployees?.Remove(toMain);
                SelectedEmployees?.Insert(0, toMain);
            }
        }

        /// <summary>
        /// This function will create a List or Employees using Linq and Range wrapped Employee
        /// objects around the employee metadata(name, number etc..)
        /// </summary>
        /// <param name="employeeIds">The Employee Ids instances.</param>
        /// <param name="employeeData">The Employee Data instances.</param>
        protected void UpdateSelectedEmployees(IEnumerable<Guid> employeeIds, IEnumerable<string> employeeData)
        {
            // Each id is paired with the data string at the same index, so employeeData needs at
            // least as many entries as employeeIds; the result is then sorted by EmployeeComparer.
            if (employeeIds.Any())
            {
                SelectedEmployees =
                    Enumerable.Range(0, employeeIds.Count())
                                .Select(i => CreateEmployee(employeeIds.ElementAt(i), employeeData.ElementAt(i)))
                            .OrderBy(e => e, new EmployeeComparer(_userSettings)).ToList();
            }
            else
            {
                // An empty id list falls back to the signed-in employee, the same default
                // InitialUpdate uses.
                SelectedEmployees = new List<Employee>
                {
                    CreateEmployee(_sessionService.CurrentSession.EmployeeId,
                        _userSettings.GetString("employeeData", null))
                };
            }

            // Runs after sorting so the signed-in employee ends up first whatever order the
            // comparer gives.
            SelectCurrentEmployee();
        }

        public static Employee CreateEmployee(Guid id, string data)
        {
            // The id is always set; name fields are filled only from a recognised data string, and
            // a null string returns the id-only entry.
            var emp = new Employee()
            {
                EmployeeId = id
            };

            if (data == null)
                return emp;

            // The data is pipe-separated with a tag first. For tag ED, tokens 2 to 6 are the
            // first, middle and last name, suffix and number, token 1 is not read, and the string
            // needs at least seven tokens. For example, ED|x|First|Mid|Last|Sfx|7 gives number 7.
            // Any other tag leaves only the id.
            var toks = data.Split('|');
            switch (toks[0])
            {
                case "ED":
                    emp.EmployeeFirstName = toks[2];
                    emp.EmployeeMiddleName = toks[3];
                    emp.EmployeeLastName = toks[4];
                    emp.EmployeeSuffix = toks[5];
                    emp.EmployeeNumber = toks[6];
                    break;
            }

            return emp;
        }
    }
}
