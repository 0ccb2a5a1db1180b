/*
 * Loads and shows one employee's time cards for a date range passed in through navigation extras.
 * InitialUpdate reads the first day of the week from user settings and the start and end dates
 * from extras, builds the week label, then calls ReloadData. ReloadData requests time cards for
 * that single employee id and, on success, replaces Items with one TimeCardItem covering the whole
 * range. IsLoading keeps requests from overlapping and is cleared on error, on completion and on
 * Unbind. Failures are logged, and service errors show a snackbar whose text depends on
 * connectivity.
 */
using System;
using System.Collections.Generic;
using Fabric.Extensions;
using Fabric.Model.DataObjects;
using Fabric.Services;
using ReactiveUI;
using Splat;
using Enum = System.Enum;
using Exception = System.Exception;

namespace Fabric.ViewModels
{
    public class ApprovalDetailViewModel : BaseViewModel, IListableViewModel<TimeCardItem>
    {
        /// <summary>
        /// These are the extras keys the caller must supply: the two dates are read in
        /// InitialUpdate and the employee id in ReloadData.
        /// </summary>
        public const string StartDateArg = "StartDateArg";
        public const string EndDateArg = "EndDateArg";
        public const string EmployeeIdArg = "EmployeeIdArg";

        string _weekText;
        public string WeekText
        {
            get { return _weekText; }
            set { this.RaiseAndSetIfChanged(ref _weekText, value); }
        }

        private bool _isLoading;

        public bool IsLoading
        {
            get { return _isLoading; }
            set { this.RaiseAndSetIfChanged(ref _isLoading, value); }
        }

        public ObservableList<TimeCardItem> Items { get; private set; }

        private readonly IAnalyticsService _analyticsService;
        private readonly IConnectivityService _connectivityService;
        private readonly IDataService _dataService;
        private readonly IUserSettings _userSettings;
        private DateTime _startDate;
        private DateTime _stopDate;
        private DayOfWeek _startDayOfWeek;

        public ApprovalDetailViewModel(IAnalyticsService analyticsService,
            IConnectivityService connectivityService,
            IDataService dataService,
            ILocalizationService localizationService,
            ISessionService sessionService,
            IUserSettings userSettings)
            : base(localizationService, sessionService)
        {
            _analyticsService = analyticsService;
            _connectivityService = connectivityService;
            _dataService = dataService;
            _userSettings = userSettings;

            Title = L("Details");
            Items = new ObservableList<TimeCardItem>();
        }

        public override void InitialUpdate()
        {
            base.InitialUpdate();

            // Enum.Parse throws if the stored value is not a DayOfWeek name.
            _startDayOfWeek = (DayOfWeek)Enum.Parse(typeof(DayOfWeek), _userSettings.GetString("startDayOfWeek", "Sunday"));
            _startDate = _extras.GetDateTime(StartDateArg);
            _stopDate = _extras.GetDateTime(EndDateArg);

            var culture = _localizationService.GetCultureForUser();
            WeekText = L("{0} – {1}", _startDate.ToString("MMM d", culture), _stopDate.ToString("MMM d", culture));

            ReloadData();
        }

        public override void Bind()
        {
            base.Bind();
            _analyticsService.Show(AnalyticsService.Feature.ApprovalDetail);
        }

        public override void Unbind()
        {
            base.Unbind();
            // Resets the guard so a later ReloadData is not skipped because of a request still in
            // flight when the screen unbound.
            IsLoading = false;
        }

        public override void ScreenDismissed(Screen screen, string extras)
        {
            base.ScreenDismissed(screen, extras);
        }

        private void ReloadData()
        {
            // Ignores the call while a request is outstanding; only the error callback, the
            // completion callback or Unbind clears the flag.
            if (IsLoading)
            {
                return;
            }
            IsLoading = true;

            // The request starts at StartOfWeek of _startDate rather than at _startDate itself,
            // while Refresh still builds the item from _startDate.
            var startOfWeek = _startDate.StartOfWeek(_startDayOfWeek);
            var employeeId = _extras.GetGuid(EmployeeIdArg);
            O(_dataService.TimeCard.Request(new List<Guid>() { employeeId }, startOfWeek, _stopDate, _startDayOfWeek).Execute(timeCards =>
            {
                Refresh(timeCards);
            }, e =>
            {
                LogHost.Default.Error($"ADVM:ReloadData failed ({(_connectivityService.HasConnectivity ? "network ok" : "no network")})");

                // Only a ServiceException shows a snackbar; any other error is just logged before
                // the flag is cleared.
                if (e is ServiceException)
                {
                    var message = _connectivityService.HasConnectivity ? L("There was a problem, try again.") : L("Internet not available.");
                    _navigationService.ShowSnackbar(message);
                }

                IsLoading = false;
            }, () =>
            {
                IsLoading = false;
            }));
        }

        private void Refresh(IEnumerable<TimeCard> timeCards)
        {
            Items.BeginUpdate();
            // Items always ends up with exactly one entry built from all returned cards, and the
            // end passed is one day after _stopDate, so a stop on day 7 passes day 8.
            Items.Set(new List<TimeCardItem>() { new TimeCardItem(timeCards, _startDate, _stopDate.AddDays(1), "-", _localizationService, _userSettings) });
            Items.CommitUpdate();
        }
    }
}
