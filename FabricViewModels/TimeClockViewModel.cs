/*
 * Drives the time clock screen from three inputs. The host app pushes state through
 * UpdateClockedInState, SetSyncState and SetClockedInStateForOthers. Tick recomputes the clock,
 * the date and the elapsed time from _touchDate. It runs on InitialUpdate, on every clocked-in
 * update, and once a second from an Rx interval that Bind sets up on the main thread. Bind also
 * sets PositionIcon from the position service's status and follows its changes; Unbind stops that
 * service. The commands log analytics, then present the clock-in, clock-out, clocked-in list or
 * position screens, or send a "sync" command notification to the host.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using Fabric.Services;
using Fabric.ViewModels.TimeClock;
using ReactiveUI;

namespace Fabric.ViewModels
{
    /// <summary>
    /// The time clock screen. The host app tells it the employee's clocked-in state, the sync state
    /// and how many others are clocked in; Go and Stop ask for the clock-in and clock-out screens.
    /// The clock, the elapsed time and the GPS icon update by themselves while it is bound.
    /// </summary>
    public class TimeClockViewModel : BaseViewModel
    {
        #region ICommands

        public RelayCommand ClockInCommand { get; private set; }
        public RelayCommand ClockOutCommand { get; private set; }
        public RelayCommand ClockOutOverrideCommand { get; private set; }
        public RelayCommand SyncCommand { get; private set; }
        public RelayCommand ToggleTimeDetailsCommand { get; private set; }
        public RelayCommand ShowClockedInListScreenCommand { get; private set; }
        public RelayCommand ShowCurrentPositionScreenCommand { get; private set; }

        #endregion

        #region Constructors

        public TimeClockViewModel(IAnalyticsService analyticsService, IConnectivityService connectivityService, IDateTimeService dateTimeService, ILocalizationService localizationService, INotificationService notificationService, IPositionService positionService, ISessionService sessionService, IUserSettings userSettings) : base(localizationService, sessionService)
        {
            _analyticsService = analyticsService;
            _connectivityService = connectivityService;
            _dateTimeService = dateTimeService;
            _notificationService = notificationService;
            _positionService = positionService;
            _userSettings = userSettings;

            // Each command is built without a canExecute, so the view decides when Go and Stop can
            // be used, for example through IsStopEnabled.
            ClockInCommand = new RelayCommand(ClockIn);
            ClockOutCommand = new RelayCommand(ClockOut);
            ClockOutOverrideCommand = new RelayCommand(ClockOutOverride);
            SyncCommand = new RelayCommand(Sync);
            ToggleTimeDetailsCommand = new RelayCommand(ToggleTimeDetails);
            ShowClockedInListScreenCommand = new RelayCommand(ShowClockedInList);
            ShowCurrentPositionScreenCommand = new RelayCommand(ShowCurrentPosition);

            Title = L("Time Clock");
            GoButtonText = L("Go");
            StopButtonText = L("Stop");
            // This must be set before SyncNeededText, because that text embeds it. Swapping the
            // two lines would format the message with a null word.
            LocalizedSyncWord = L("Sync");
            SyncNeededText = L("Time records are waiting to be sent. {0} now.", LocalizedSyncWord);
            // Starts Hidden, so the first toggle can only show the panel, and only while clocked
            // in.
            ClockedInDetailState = ClockedInDetailState.Hidden;
        }

        #endregion

        #region Bindings

        /// <summary>
        /// These are set once in the constructor and raise no change notification.
        /// </summary>
        public string GoButtonText { get; private set; }
        public string StopButtonText { get; private set; }
        public string LocalizedSyncWord { get; private set; }
        public string SyncNeededText { get; private set; }

        string _employeeName;
        public string EmployeeName
        {
            get { return _employeeName; }
            set { this.RaiseAndSetIfChanged(ref _employeeName, value); }
        }

        /// <summary>
        /// Tick uses this to decide whether to show elapsed time, and ToggleTimeDetails uses it to
        /// decide whether the details panel may open.
        /// </summary>
        bool _isClockedIn;
        public bool IsClockedIn
        {
            get { return _isClockedIn; }
            set { this.RaiseAndSetIfChanged(ref _isClockedIn, value); }
        }

        bool _isClockedInStateVisible;
        public bool IsClockedInStateVisible
        {
            get { return _isClockedInStateVisible; }
            set { this.RaiseAndSetIfChanged(ref _isClockedInStateVisible, value); }
        }

        string _clockedInStateText;
        public string ClockedInStateText
        {
            get { return _clockedInStateText; }
            set { this.RaiseAndSetIfChanged(ref _clockedInStateText, value); }
        }

        bool _isElapsedTimeVisible;
        public bool IsElapsedTimeVisible
        {
            get { return _isElapsedTimeVisible; }
            set { this.RaiseAndSetIfChanged(ref _isElapsedTimeVisible, value); }
        }

        string _elapsedTimeText;
        public string ElapsedTimeText
        {
            get { return _elapsedTimeText; }
            set { this.RaiseAndSetIfChanged(ref _elapsedTimeText, value); }
        }

        string _startTimeText;
        public string StartTimeText
        {
            get { return _startTimeText; }
            set { this.RaiseAndSetIfChanged(ref _startTimeText, value); }
        }

        string _locationText;
        public string LocationText
        {
            get { return _locationText; }
            set { this.RaiseAndSetIfChanged(ref _locationText, value); }
        }

        string _costCodeText;
        public string CostCodeText
        {
            get { return _costCodeText; }
            set { this.RaiseAndSetIfChanged(ref _costCodeText, value); }
        }

        ClockedInDetailState _clockedInDetailState;
        /// <summary>
        /// The details panel: Toggle asks to show or hide it (StartShowing, StartHiding), and the
        /// view moves it on while it animates.
        /// </summary>
        public ClockedInDetailState ClockedInDetailState
        {
            get { return _clockedInDetailState; }
            set { this.RaiseAndSetIfChanged(ref _clockedInDetailState, value); }
        }

        string _currentTimeText;
        public string CurrentTimeText
        {
            get { return _currentTimeText; }
            set { this.RaiseAndSetIfChanged(ref _currentTimeText, value); }
        }

        string _currentDateText;
        public string CurrentDateText
        {
            get { return _currentDateText; }
            set { this.RaiseAndSetIfChanged(ref _currentDateText, value); }
        }

        bool _isStopEnabled;
        public bool IsStopEnabled
        {
            get { return _isStopEnabled; }
            set { this.RaiseAndSetIfChanged(ref _isStopEnabled, value); }
        }

        bool _isSyncNeededTextVisible;
        public bool IsSyncNeededTextVisible
        {
            get { return _isSyncNeededTextVisible; }
            set { this.RaiseAndSetIfChanged(ref _isSyncNeededTextVisible, value); }
        }

        string _lastSyncDateText;
        public string LastSyncDateText
        {
            get { return _lastSyncDateText; }
            set { this.RaiseAndSetIfChanged(ref _lastSyncDateText, value); }
        }

        bool _isOthersBarVisible;
        public bool IsOthersBarVisible
        {
            get { return _isOthersBarVisible; }
            set { this.RaiseAndSetIfChanged(ref _isOthersBarVisible, value); }
        }

        string _othersClockedInTitle;
        public string OthersClockedInTitle
        {
            get { return _othersClockedInTitle; }
            set { this.RaiseAndSetIfChanged(ref _othersClockedInTitle, value); }
        }

        string _othersClockedInSubtitle;
        public string OthersClockedInSubtitle
        {
            get { return _othersClockedInSubtitle; }
            set { this.RaiseAndSetIfChanged(ref _othersClockedInSubtitle, value); }
        }

        string _defaultCostCodeText;
        public string DefaultCostCodeText
        {
            get { return _defaultCostCodeText; }
            set { this.RaiseAndSetIfChanged(ref _defaultCostCodeText, value); }
        }

        string _defaultLocationText;
        public string DefaultLocationText
        {
            get { return _defaultLocationText; }
            set { this.RaiseAndSetIfChanged(ref _defaultLocationText, value); }
        }

        bool _shouldDisplayDefaultCostCodeAndLocation;
        public bool ShouldDisplayDefaultCostCodeAndLocation
        {
            get { return _shouldDisplayDefaultCostCodeAndLocation; }
            set { this.RaiseAndSetIfChanged(ref _shouldDisplayDefaultCostCodeAndLocation, value); }
        }

        PositionIcon _positionIcon;
        public PositionIcon PositionIcon
        {
            get { return _positionIcon; }
            set { this.RaiseAndSetIfChanged(ref _positionIcon, value); }
        }

        #endregion

        #region Fields, et al

        readonly IAnalyticsService _analyticsService;
        readonly IConnectivityService _connectivityService;
        readonly IDateTimeService _dateTimeService;
        readonly INotificationService _notificationService;
        readonly IPositionService _positionService;
        readonly IUserSettings _userSettings;

        /// <summary>
        /// The clock-in or clock-out time from the host. It is DateTime's default until
        /// UpdateClockedInState runs, and Tick reads it only while IsClockedIn is true.
        /// </summary>
        DateTime _touchDate;

        #endregion

        #region IUI

        public override void InitialUpdate()
        {
            base.InitialUpdate();

            // These settings are read once per initial update. The empty-string default keeps the
            // texts from being null.
            EmployeeName = _userSettings.GetString(UserSettingsKeys.EmployeeName, string.Empty);
            DefaultLocationText = _userSettings.GetString(UserSettingsKeys.DefaultJobSiteName, string.Empty);
            DefaultCostCodeText = _userSettings.GetString(UserSettingsKeys.DefaultCostCodeActive, string.Empty);
            // The default row shows if either value is present. For example, an empty location
            // with a cost code text still gives true.
            ShouldDisplayDefaultCostCodeAndLocation = !string.IsNullOrEmpty(DefaultLocationText) || !string.IsNullOrEmpty(DefaultCostCodeText);
            // Fills the clock texts straight away instead of waiting for the first one-second tick
            // after Bind.
            Tick();
        }

        public override void Bind()
        {
            base.Bind();
            _analyticsService.Show(AnalyticsService.Feature.TimeClock);

            // Sets the icon from the current status before subscribing, so it is right even if no
            // change event ever arrives.
            PositionIcon = IconFor(_positionService.Status);
            O(_positionService.OnStatusChanged.Subscribe(status => PositionIcon = IconFor(status)));
            // Paired with Stop in Unbind, so position updates are requested only between binding
            // and unbinding.
            _positionService.Start();

            // Observable.Interval fires on a background scheduler. ObserveOn moves each tick to
            // the main thread, so Tick's bound properties change on the UI thread.
            O(Observable.Interval(TimeSpan.FromSeconds(1))
                        .ObserveOn(RxApp.MainThreadScheduler)
                        .Subscribe(x => Tick()));
        }

        public override void Unbind()
        {
            base.Unbind();
            _positionService.Stop();
        }

        #endregion

        #region Host updates

        public void UpdateClockedInState(bool isClockedIn, DateTime touchDate, string locationDescription, string costCodeDescription)
        {
            var culture = _localizationService.GetCultureForUser();
            // Stored before Tick runs at the end, so the elapsed time is measured from the new
            // touch time.
            _touchDate = touchDate;

            IsClockedIn = isClockedIn;
            IsClockedInStateVisible = true;
            // Elapsed time and Stop are available only while clocked in, and both follow the same
            // flag.
            IsElapsedTimeVisible = isClockedIn;
            IsStopEnabled = isClockedIn;
            ClockedInStateText = isClockedIn ? L("Clocked In") : L("Clocked Out");
            // "t" is the culture's short time. For example, a touch at 07:30 in en-US reads
            // "Clocked in at 7:30 AM".
            StartTimeText = isClockedIn
                ? L("Clocked in at {0}", touchDate.ToString("t", culture))
                : L("Clocked out at {0}", touchDate.ToString("t", culture));
            LocationText = locationDescription;
            CostCodeText = costCodeDescription;

            // The details belong to a clock-in, so they are hidden once the employee is out.
            if (!isClockedIn && ClockedInDetailState == ClockedInDetailState.Shown)
            {
                ClockedInDetailState = ClockedInDetailState.StartHiding;
            }

            // Refreshes at once, so a clock-out clears the elapsed text without waiting for the
            // next second.
            Tick();
        }

        public void SetSyncState(bool isSyncNeeded, DateTime lastSyncDate)
        {
            IsSyncNeededTextVisible = isSyncNeeded;
            // The date is formatted by the localization service, not with the culture format
            // strings used elsewhere in this class.
            LastSyncDateText = L("Last sync: {0}", _localizationService.PreciseTimeWithDate(lastSyncDate));
        }

        public void SetClockedInStateForOthers(int employeeCount, int locationCount, int costCodeCount)
        {
            // The bar hides at zero. The title picks the singular only for exactly 1, so 3, 2, 5
            // gives "3 employees clocked in" and "2 locations, 5 cost codes".
            IsOthersBarVisible = employeeCount > 0;
            OthersClockedInTitle = employeeCount == 1
                ? L("1 employee clocked in")
                : L("{0} employees clocked in", employeeCount);
            // The subtitle is emptied only when the count is exactly zero.
            OthersClockedInSubtitle = employeeCount == 0
                ? string.Empty
                : L("{0} locations, {1} cost codes", locationCount, costCodeCount);
        }

        #endregion

        #region Commands

        void ClockIn()
        {
            _analyticsService.Tap(AnalyticsService.Feature.TimeClock, AnalyticsService.Property.GoButton);
            // When offline, a custom event is logged in addition to the tap; the clock-in screen
            // is presented either way.
            if (!_connectivityService.HasConnectivity)
            {
                _analyticsService.Custom(AnalyticsService.Feature.TimeClock, AnalyticsService.Property.GoButton, AnalyticsService.Value.ClockInOffline);
            }
            _navigationService.Present(Id, Screen.ClockIn, Extras.Empty);
        }

        void ClockOut()
        {
            _analyticsService.Tap(AnalyticsService.Feature.TimeClock, AnalyticsService.Property.StopButton);
            if (!_connectivityService.HasConnectivity)
            {
                _analyticsService.Custom(AnalyticsService.Feature.TimeClock, AnalyticsService.Property.StopButton, AnalyticsService.Value.ClockOutOffline);
            }
            _navigationService.Present(Id, Screen.ClockOut, Extras.Empty);
        }

        /// <summary>
        /// Clocks out while the screen shows no clock-in, for when the app has not heard of one.
        /// </summary>
        void ClockOutOverride()
        {
            _analyticsService.Custom(AnalyticsService.Feature.TimeClock, AnalyticsService.Property.OverrideButton, AnalyticsService.Value.ClockOut);
            // Unlike ClockOut, this logs no tap and presents the clock-out screen with an
            // "override" flag set to true instead of empty extras.
            _navigationService.Present(Id, Screen.ClockOut, Extras.Create("override", true));
        }

        void Sync()
        {
            _analyticsService.Tap(AnalyticsService.Feature.TimeClock, AnalyticsService.Property.SyncButton);
            // Sync presents no screen; it only notifies the host app with action "sync" and this
            // view model's Id.
            _notificationService.Notify("command", new Dictionary<string, string>
            {
                { "action", "sync" },
                { "viewModelId", Id.ToString() }
            });
        }

        void ToggleTimeDetails()
        {
            // Shown moves to StartHiding. Hidden moves to StartShowing only while clocked in. A
            // tap during StartShowing or StartHiding, or while clocked out and hidden, does
            // nothing and logs no tap.
            if (ClockedInDetailState == ClockedInDetailState.Shown)
            {
                _analyticsService.Tap(AnalyticsService.Feature.TimeClock, AnalyticsService.Property.ExpandButton);
                ClockedInDetailState = ClockedInDetailState.StartHiding;
            }
            else if (ClockedInDetailState == ClockedInDetailState.Hidden && IsClockedIn)
            {
                _analyticsService.Tap(AnalyticsService.Feature.TimeClock, AnalyticsService.Property.ExpandButton);
                ClockedInDetailState = ClockedInDetailState.StartShowing;
            }
        }

        void ShowClockedInList()
        {
            _analyticsService.Tap(AnalyticsService.Feature.TimeClock, AnalyticsService.Property.OthersClockedInButton);
            _navigationService.Present(Id, Screen.ClockedInList, Extras.Empty);
        }

        void ShowCurrentPosition()
        {
            _analyticsService.Tap(AnalyticsService.Feature.TimeClock, AnalyticsService.Property.PositionButton);
            _navigationService.Present(Id, Screen.CurrentPosition, Extras.Empty);
        }

        #endregion

        #region Utils

        void Tick()
        {
            var culture = _localizationService.GetCultureForUser();
            var now = _dateTimeService.Now;
            CurrentTimeText = now.ToString("t", culture);
            CurrentDateText = now.ToString("D", culture);
            // Elapsed time is now minus _touchDate. For example, a clock-in at 8:00 with now at
            // 10:15 passes a TimeSpan of 2 h 15 min to FormatDuration. While clocked out the text
            // is empty.
            ElapsedTimeText = IsClockedIn ? TimeClockUtils.FormatDuration(now - _touchDate) : string.Empty;
        }

        /// <summary>
        /// Accurate maps to Solid, DeviceOff and Unauthorized map to Disabled, and every other
        /// status maps to Empty.
        /// </summary>
        static PositionIcon IconFor(PositionServiceStatus status)
        {
            switch (status)
            {
                case PositionServiceStatus.Accurate:
                    return PositionIcon.Solid;
                case PositionServiceStatus.DeviceOff:
                case PositionServiceStatus.Unauthorized:
                    return PositionIcon.Disabled;
                default:
                    return PositionIcon.Empty;
            }
        }

        #endregion
    }
}
