/*
 * Drives a weekly time card screen: it loads time cards for a six-week window ending with the
 * current week, splits them into per-week, per-employee items, and shows one week at a time.
 * InitialUpdate restores the employee selection and the last viewed week from the persistent
 * cache. ReloadData then fetches the whole window, and on success UpdateWeeks builds _weeks and
 * Refresh publishes the week at _pageOffset. The week buttons only move _pageOffset and call
 * Refresh without fetching again, while choosing employees or tapping reload fetches again.
 * Refresh saves the shown week's start so the next visit reopens it.
 */
using Fabric.Extensions;
using Fabric.Model.DataObjects;
using Fabric.Services;
using Fabric.ViewModels.Utils;
using ReactiveUI;
using Splat;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fabric.ViewModels
{
    public class TimeCardViewModel : BaseViewModel, IListableViewModel<TimeCardItem>
    {
        public RelayCommand ReloadCommand { get; }
        public RelayCommand ShowPreviousWeekCommand { get; }
        public RelayCommand ShowNextWeekCommand { get; }
        public RelayCommand ChooseEmployeeCommand { get; }

        public string WeekDescription
        {
            get => _weekDescription;
            set => this.RaiseAndSetIfChanged(ref _weekDescription, value);
        }

        public bool CanShowPreviousWeek
        {
            get => _canShowPreviousWeek;
            set => this.RaiseAndSetIfChanged(ref _canShowPreviousWeek, value);
        }

        public bool CanShowNextWeek
        {
            get => _canShowNextWeek;
            set => this.RaiseAndSetIfChanged(ref _canShowNextWeek, value);
        }

        public bool CanShowEmployeeMenu
        {
            get => _canShowEmployeeMenu;
            set => this.RaiseAndSetIfChanged(ref _canShowEmployeeMenu, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set => this.RaiseAndSetIfChanged(ref _isLoading, value);
        }

        public ObservableList<TimeCardItem> Items { get; private set; }

        private const int PastWeekCount = 5;
        private const int FutureWeekCount = 0;
        /// <summary>
        /// Six weeks: five before the current one, none after, plus the current week, which sits at
        /// index PastWeekCount, the last index.
        /// </summary>
        private readonly int TotalWeekCount = PastWeekCount + FutureWeekCount + 1;
        /// <summary>
        /// Id is always set. Name is only set from the employee chooser's result, so entries
        /// restored from the cache or taken from the session display as "-".
        /// </summary>
        private struct Employee { public Guid Id; public string Name; }

        private const string EmployeeIdsKey = "TimeCardViewModel.EmployeeIdsKey";
        private const string DateKey = "TimeCardViewModel.DateKey";
        private string _weekDescription;
        private bool _canShowPreviousWeek;
        private bool _canShowNextWeek;
        private bool _canShowEmployeeMenu;
        private bool _isLoading;
        private readonly IAnalyticsService _analyticsService;
        private readonly IConnectivityService _connectivityService;
        private readonly IDataService _dataService;
        private readonly IDateTimeService _dateTimeService;
        private readonly ISessionService _sessionService;
        private readonly IUserSettings _userSettings;
        /// <summary>
        /// Index into _weeks of the week on screen: 0 for the oldest week, TotalWeekCount - 1 for
        /// the current week.
        /// </summary>
        private int _pageOffset;
        /// <summary>
        /// Each entry pairs a week's start with that week's items, oldest first.
        /// </summary>
        private IList<(DateTime, IEnumerable<TimeCardItem>)> _weeks;
        private List<Employee> _employees = new List<Employee>();
        private readonly DayOfWeek _startDayOfWeek;

        public TimeCardViewModel(IAnalyticsService analyticsService, IConnectivityService connectivityService, IDataService dataService, IDateTimeService dateTimeService, ILocalizationService localizationService, ISessionService sessionService, IUserSettings userSettings) : base(localizationService, sessionService)
        {
            _analyticsService = analyticsService;
            _connectivityService = connectivityService;
            _dataService = dataService;
            _dateTimeService = dateTimeService;
            _sessionService = sessionService;
            _userSettings = userSettings;

            // Enum.Parse throws if the stored setting isn't a DayOfWeek name. With no setting,
            // weeks start on Sunday.
            _startDayOfWeek = (DayOfWeek)Enum.Parse(typeof(DayOfWeek), _userSettings.GetString("startDayOfWeek", "Sunday"));

            ShowPreviousWeekCommand = new RelayCommand(ShowPreviousWeek);
            ShowNextWeekCommand = new RelayCommand(ShowNextWeek);
            ChooseEmployeeCommand = new RelayCommand(ChooseEmployee);
            ReloadCommand = new RelayCommand(Reload);

            Items = new ObservableList<TimeCardItem>();
        }

        public override void InitialUpdate()
        {
            base.InitialUpdate();

            // A missing setting reads as 0, which sets neither permission bit.
            var permissions = _userSettings.GetLong("employeePermissions", 0);
            var canGroupViewsets = _userSettings.GetInt("featureFlagGroupViewsets", 0) == 1;
            // Either of these two permission bits lets the user see other employees.
            var canViewOtherEmployees = (permissions & 64L) != 0 || (permissions & 256L) != 0;

            if (canGroupViewsets || canViewOtherEmployees)
            {
                CanShowEmployeeMenu = true;
            }
            else
            {
                CanShowEmployeeMenu = false;
            }

            // Without the menu only the signed-in employee is shown, and any saved selection is
            // ignored.
            if (CanShowEmployeeMenu == false)
            {
                _employees = new[]{
                    new Employee { Id = _sessionService.CurrentSession.EmployeeId },
                }.ToList();
            }
            else
            {
                // A saved, non-empty selection takes priority. Without one, the existing list is
                // kept, and only an empty list falls back to the signed-in employee.
                var ids = _persistentCache.GetGuids(EmployeeIdsKey);
                if (ids != null && ids.Any())
                {
                    _employees = ids.Select(i => new Employee { Id = i }).ToList();
                }
                else if (_employees == null || !_employees.Any())
                {
                    _employees = new[] {
                        new Employee { Id = _sessionService.CurrentSession.EmployeeId },
                    }.ToList();
                }
            }
            var today = _dateTimeService.Now;
            var weekStart = today.StartOfWeek(_startDayOfWeek);
            var page = _persistentCache.GetDateTime(DateKey) ?? weekStart;
            // If the saved week starts 14 days before this week, 14 / 7 = 2 and offset = 5 - 2 =
            // 3. With nothing saved, page equals weekStart and offset is 5, the current week. The
            // int cast drops any fractional week.
            var offset = PastWeekCount - (int)((weekStart - page).TotalDays / 7); // 7 days per week
            // Clamps the index to the window. A saved week further back than the window would
            // otherwise give a negative index, and one in the future an index past the last week.
            _pageOffset = Math.Min(Math.Max(0, offset), TotalWeekCount - 1);

            // _pageOffset has to be set before this, because the Refresh that runs after a
            // successful load reads it.
            ReloadData();

            // show the time card guide if not shown before
            if (TimeCardGuideViewModel.ShouldShowGuide(_userSettings, _sessionService))
            {
                _navigationService.Present(Id, Screen.TimeCardGuide, Extras.Empty);
            }
        }

        public override void Bind()
        {
            base.Bind();
            _analyticsService.Show(AnalyticsService.Feature.TimeCard);
        }

        public override void Unbind()
        {
            base.Unbind();
            // Clearing the flag keeps ReloadData, which returns early while it is true, from being
            // skipped on the next visit.
            IsLoading = false;
        }

        public override void ScreenDismissed(Screen screen, string extras)
        {
            base.ScreenDismissed(screen, extras);
            if (screen == Screen.EmployeeChooser)
            {
                EmployeeChooserScreenDismissed(new Extras(extras));
            }
        }

        private void Reload()
        {
            _analyticsService.Tap(AnalyticsService.Feature.TimeCard, AnalyticsService.Property.SyncButton);
            ReloadData();
        }

        private void ShowPreviousWeek()
        {
            // Logged only when leaving the current week, and before the bounds check below.
            if (_pageOffset == TotalWeekCount - 1)
                _analyticsService.Custom(AnalyticsService.Feature.TimeCard, AnalyticsService.Property.WeekSelector, AnalyticsService.Value.CurrentToPrevious);

            if (CanShowPreviousWeek)
            {
                // Lower indexes are older weeks. No fetch is needed because the whole window is
                // already in _weeks.
                --_pageOffset;
                Refresh();
            }
        }

        private void ShowNextWeek()
        {
            if (CanShowNextWeek)
            {
                ++_pageOffset;
                Refresh();
            }
        }

        private void ChooseEmployee()
        {
            var e = new Extras();
            // Passes the current selection so the chooser can preselect it.
            var ids = _employees?.Select(p => p.Id)?.ToList();
            if (ids != null)
                e.Put(Constants.ExtraKeys.SelectedGuids, ids);
            _navigationService.Present(Id, Screen.EmployeeChooser, e);
        }

        private void EmployeeChooserScreenDismissed(Extras extras)
        {
            var ids = extras.GetGuidList("employeeIds");
            var names = extras.GetStringList("employeeNames");

            // Records when the selection grows from just the signed-in employee to several people.
            if (_employees?.Count == 1 && _employees?.First().Id == _sessionService.CurrentSession.EmployeeId && ids.Count > 1)
                this._analyticsService.Custom(AnalyticsService.Feature.TimeCard, AnalyticsService.Property.EmployeeSelector, AnalyticsService.Value.GreaterThanOne);

            if (ids.Any())
            {
                // Zip stops at the shorter list, so an id without a matching name is dropped.
                _employees = ids.Zip(names, (i, n) => new Employee { Id = i, Name = n }).ToList();
            }
            else
            {
                // An empty choice falls back to the signed-in employee, while the empty id list is
                // what gets cached below, so the next InitialUpdate keeps whatever list is
                // current.
                _employees = new List<Employee> { new Employee { Id = _sessionService.CurrentSession.EmployeeId } };
            }

            _persistentCache.Put(EmployeeIdsKey, ids);
            ReloadData();
        }

        private void ReloadData()
        {
            // Returns while a request is in flight, so repeated taps don't start overlapping
            // loads.
            if (IsLoading)
            {
                return;
            }

            var today = _dateTimeService.Now;
            var weekStart = today.StartOfWeek(_startDayOfWeek);
            // The range covers the whole window, from the start of the oldest week to one second
            // before the week after the current one. With five past weeks, start is 35 days before
            // this week's start.
            var start = weekStart.AddDays(-(PastWeekCount * 7));
            var end = weekStart.AddDays((FutureWeekCount + 1) * 7).AddSeconds(-1);

            // Cleared again by either the completion callback or the error callback.
            IsLoading = true;
            O(_dataService.TimeCard
                .Request(_employees.Select(e => e.Id), start, end, _startDayOfWeek)
                .Execute(timeCards =>
                {
                    UpdateWeeks(timeCards, start, TotalWeekCount);
                    Refresh();
                }, e =>
                {
                    LogHost.Default.Error("CDVM:ReloadData failed (" + (_connectivityService.HasConnectivity ? "network ok" : "no network") + ")");

                    // Only service errors get a snackbar. Other errors are just logged.
                    if (e is ServiceException)
                    {
                        _navigationService.ShowSnackbar(_connectivityService.HasConnectivity
                            ? L("There was a problem, try again.")
                            : L("Internet not available."));
                    }
                    IsLoading = false;
                }, () => IsLoading = false));
        }

        private void UpdateWeeks(IEnumerable<TimeCard> timeCards, DateTime start, int weekCount)
        {
            // Builds an entry for every week, even one with no time cards, so list indexes line up
            // with _pageOffset.
            _weeks = Enumerable.Range(0, weekCount).Select(i =>
            {
                var startDate = start.AddDays(i * 7);
                // A card belongs to a week only when its StartOfWeek equals the computed start
                // exactly.
                var weekTimeCards = timeCards.Where(t => t.StartOfWeek == startDate);

                // One item per selected employee, even an employee with no cards that week. The
                // query is deferred and runs when Refresh hands it to Items.Set.
                var items = _employees
                    .Select(e => (employee: e, timeCards: weekTimeCards.Where(c => c.Employee.EmployeeId == e.Id)))
                    .OrderBy(t => t.timeCards.FirstOrDefault()?.Employee, new EmployeeComparer(_userSettings))
                    .Select(e => new TimeCardItem(e.timeCards, startDate, startDate.AddDays(7), e.employee.Name ?? "-", _localizationService, _userSettings));

                return (startDate, items);
            }).ToList();
        }

        private void Refresh()
        {
            // An out-of-range offset gives the default tuple, whose default start date skips the
            // update.
            var (startDate, items) = _weeks.ElementAtOrDefault(_pageOffset);

            if (startDate != default)
            {
                CanShowPreviousWeek = _pageOffset > 0;
                CanShowNextWeek = _pageOffset < TotalWeekCount - 1;

                var endDate = startDate.AddDays(7);
                // One minute before the next week's start, so the label ends on the week's last
                // day: a week starting on a Sunday shows through Saturday.
                var lastInstant = endDate.AddMinutes(-1);
                var cultureInfo = _localizationService.GetCultureForUser();
                WeekDescription = L("{0} – {1}", startDate.ToString("MMM d", cultureInfo), lastInstant.ToString("MMM d", cultureInfo));
                Items.BeginUpdate();
                Items.Set(items);
                Items.CommitUpdate();

                // Saved so InitialUpdate can reopen this week next time.
                _persistentCache.Put(DateKey, startDate);
            }
        }
    }
}
