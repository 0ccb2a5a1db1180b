/*
 * Lets the user re-read time records from a nearby JobClock over Bluetooth for a chosen look-back
 * period, then shows the outcome. Recollect runs the Bluetooth and permission checks, packs a
 * rangeBegin/rangeEnd window into Extras and presents the Collecting screen. When that screen is
 * dismissed, ScreenDismissed rebuilds its serialized extras and hands them to
 * CollectingScreenDismissed, which turns the result into the collect and battery messages. An ok
 * result stores the session id in _lastSessionId, which Details later passes to the collection
 * detail screen, so Details depends on an earlier successful collection.
 */
using System;
using System.Collections.Generic;
using Fabric.BluetoothLE.Core.Contracts;
using Fabric.JobClock.Connecting;
using Fabric.Model.DataObjects;
using Fabric.Services;
using ReactiveUI;

namespace Fabric.ViewModels
{
    public class RecollectViewModel : BaseViewModel
    {
        private string _collectMessage;
        private string _batteryMessage;
        /// <summary>
        /// Index into RangeChoices. Recollect maps 0, 1 and 2 to 14, 30 and 60 days back, and any
        /// other value builds extras with no range keys.
        /// </summary>
        private int _selectedRange;
        private bool _isDetailsVisible;
        private string _recollectButtonText;
        private string _detailsButtonText;
        private string _recollectMessageText;
        private IList<string> _rangeChoices;

        private readonly IAnalyticsService _analyticsService;
        /// <summary>
        /// Queried only for IsAvailable and IsOn in InitialChecks, and built from the injected
        /// Bluetooth service in the constructor.
        /// </summary>
        private readonly IConnector _connector;
        private readonly IDataService _dataService;
        private readonly IDateTimeService _dateTimeService;
        private readonly IPermissionService _permissionService;

        /// <summary>
        /// Set only when the Collecting screen returns ok, and kept through later failed or
        /// cancelled attempts; Details sends whatever it currently holds.
        /// </summary>
        private Guid _lastSessionId;

        public RelayCommand RecollectCommand { get; private set; }
        public RelayCommand DetailsCommand { get; private set; }

        public string CollectMessage
        {
            get => _collectMessage;
            set => this.RaiseAndSetIfChanged(ref _collectMessage, value);
        }

        public string BatteryMessage
        {
            get => _batteryMessage;
            set => this.RaiseAndSetIfChanged(ref _batteryMessage, value);
        }

        public int SelectedRange
        {
            get => _selectedRange;
            set => this.RaiseAndSetIfChanged(ref _selectedRange, value);
        }

        /// <summary>
        /// Turned on by an ok result and never turned off in this class, so the details button
        /// stays available after later failures.
        /// </summary>
        public bool IsDetailsVisible
        {
            get => _isDetailsVisible;
            set => this.RaiseAndSetIfChanged(ref _isDetailsVisible, value);
        }

        public string RecollectButtonText
        {
            get => _recollectButtonText;
            set => this.RaiseAndSetIfChanged(ref _recollectButtonText, value);
        }

        public string DetailsButtonText
        {
            get => _detailsButtonText;
            set => this.RaiseAndSetIfChanged(ref _detailsButtonText, value);
        }

        public string RecollectMessageText
        {
            get => _recollectMessageText;
            set => this.RaiseAndSetIfChanged(ref _recollectMessageText, value);
        }

        public IList<string> RangeChoices
        {
            get => _rangeChoices;
            set => this.RaiseAndSetIfChanged(ref _rangeChoices, value);
        }

        public RecollectViewModel(
            IAnalyticsService analyticsService,
            IBluetoothLE bluetoothLE,
            IDataService dataService,
            IDateTimeService dateTimeService,
            ILocalizationService localizationService,
            IPermissionService permissionService,
            ISessionService sessionService) : base(localizationService, sessionService)
        {
            _analyticsService = analyticsService;
            _dataService = dataService;
            _dateTimeService = dateTimeService;
            _permissionService = permissionService;

            _connector = new Connector(bluetoothLE);

            RecollectCommand = new RelayCommand(Recollect);
            DetailsCommand = new RelayCommand(Details);

            Title = L("Recollect");
            RecollectButtonText = L("Recollect Now");
            DetailsButtonText = L("Details");
            RecollectMessageText = L("This will recollect time records. It should only be done when absolutely necessary");

            // The order must match the SelectedRange cases in Recollect: item 0 is two weeks, item
            // 1 is one month (30 days) and item 2 is two months (60 days).
            RangeChoices = new List<string>
                {L("Recollect Last 2 Weeks"), L("Recollect Last 1 Month"), L("Recollect Last 2 Months")};
        }

        public override void Bind()
        {
            base.Bind();

            // Logged on every Bind, after the base class has done its own binding.
            _analyticsService.Show(AnalyticsService.Feature.Recollect);
        }

        public override void ScreenDismissed(Screen screen, string extras)
        {
            base.ScreenDismissed(screen, extras);

            // Only dismissals of the Collecting screen carry a recollection result; other screens
            // get just the base handling.
            if (screen == Screen.Collecting)
            {
                CollectingScreenDismissed(new Extras(extras));
            }
        }

        private void CollectingScreenDismissed(Extras extras)
        {
            // Cleared first so that a cancel or unrecognised result leaves both messages blank
            // rather than showing the previous attempt's text.
            CollectMessage = null;
            BatteryMessage = null;

            var result = extras.GetString("result");

            switch (result)
            {
                case "ok":
                    var batteryStatus = L("OK");
                    var voltage = extras.GetDouble("jobClockBattery");
                    // Readings under 2.75 report Low. For example, 2.8 shows OK and 2.7 shows Low.
                    if (voltage < 2.75)
                    {
                        batteryStatus = L("Low");
                    }

                    var jobClockId = extras.GetString("jobClockSerial");

                    var timestamp = extras.GetDateTime("timestamp");

                    var recordCount = extras.GetInt("recordCount");

                    var rangeBegin = extras.GetDateTime("rangeBegin");
                    var rangeBeginString = _localizationService.PreciseTimeWithDate(rangeBegin);

                    var rangeEnd = extras.GetDateTime("rangeEnd");
                    var rangeEndString = _localizationService.PreciseTimeWithDate(rangeEnd);

                    // Looks the clock up by serial and collection timestamp. A null result gives a
                    // message with the serial alone; otherwise the location name is added, with
                    // the serial in parentheses after it.
                    var jobClock = _dataService.JobClock.Get(jobClockId, timestamp);

                    // Singular only for exactly 1, so 0 and 5 records both use the plural wording.
                    var recordWording = recordCount == 1 ? L("record") : L("records");

                    if (jobClock == null)
                    {
                        CollectMessage = L("Collected {0} time {1} between {2} and {3} from {4}", recordCount, recordWording, rangeBeginString, rangeEndString, jobClockId);
                    }
                    else
                    {
                        CollectMessage = L("Collected {0} time {1} between {2} and {3} from {4} ({5})", recordCount, recordWording, rangeBeginString, rangeEndString, jobClock.LocationName, jobClockId);
                    }

                    BatteryMessage = L("Battery is {0}", batteryStatus);

                    IsDetailsVisible = true;

                    _lastSessionId = extras.GetGuid("sessionId");

                    _analyticsService.Success(AnalyticsService.Feature.Recollect, AnalyticsService.Property.Recollection);

                    break;
                case "notFound":
                    CollectMessage = L("No JobClocks found");

                    _analyticsService.Failure(AnalyticsService.Feature.Recollect, AnalyticsService.Property.Recollection);

                    break;
                case "fail":
                    CollectMessage = L("There was a problem reading the JobClock");

                    _analyticsService.Failure(AnalyticsService.Feature.Recollect, AnalyticsService.Property.Recollection);

                    break;
                // Cancel and unknown results change nothing beyond the cleared messages and log no
                // analytics.
                case "cancel":
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// When a check fails, the only effect is the CollectMessage it sets. Otherwise the
        /// Collecting screen receives the chosen window and reports back through ScreenDismissed.
        /// </summary>
        private void Recollect()
        {
            if (InitialChecks())
            {
                var extras = new Extras();

                switch (SelectedRange)
                {
                    case 0: //2 weeks
                        extras.Put("rangeEnd", _dateTimeService.Now);
                        // The window ends at the date service's current time and starts 14 days
                        // earlier; the analytics value records which choice was made.
                        extras.Put("rangeBegin", _dateTimeService.Now.AddDays(-14));
                        
                        _analyticsService.Custom(AnalyticsService.Feature.Recollect, AnalyticsService.Property.Recollection, AnalyticsService.Value.TwoWeeks);

                        break;
                    case 1: //1 month
                        extras.Put("rangeEnd", _dateTimeService.Now);
                        // The one-month choice is a fixed 30 days back, not a calendar month, and
                        // the two-month choice below is likewise a fixed 60 days.
                        extras.Put("rangeBegin", _dateTimeService.Now.AddDays(-30));
                        
                        _analyticsService.Custom(AnalyticsService.Feature.Recollect, AnalyticsService.Property.Recollection, AnalyticsService.Value.FourWeeks);

                        break;
                    case 2: //2 months
                        extras.Put("rangeEnd", _dateTimeService.Now);
                        extras.Put("rangeBegin", _dateTimeService.Now.AddDays(-60));
                        
                        _analyticsService.Custom(AnalyticsService.Feature.Recollect, AnalyticsService.Property.Recollection, AnalyticsService.Value.EightWeeks);

                        break;
                }

                // Presented even when SelectedRange matched no case; the extras then carry no
                // range keys.
                _navigationService.Present(Id, Screen.Collecting, extras);
            }
        }

        /// <summary>
        /// Opens the detail screen for the last successful collection, identified by
        /// _lastSessionId.
        /// </summary>
        private void Details()
        {
            _navigationService.Present(
                Id,
                Screen.CollectionDetail,
                Extras.Create("sessionId", _lastSessionId));
        }

        /// <summary>
        /// The checks run in order and stop at the first failure, so only one message shows:
        /// Bluetooth hardware first, then Bluetooth power, then the location permission.
        /// </summary>
        private bool InitialChecks()
        {
            if (_connector.IsAvailable == false)
            {
                CollectMessage = L("This device doesn't have Bluetooth");

                return false;
            }

            if (_connector.IsOn == false)
            {
                CollectMessage = L("Turn on Bluetooth to connect to a JobClock");

                return false;
            }

            if (!_permissionService.HasPermission(Permission.Location))
            {
                CollectMessage = L("Turn on the Location permission for this app to connect to a JobClock");

                return false;
            }

            return true;
        }
    }
}
