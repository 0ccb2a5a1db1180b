/*
 * Drives the collect screen. It checks Bluetooth and location permission before presenting the
 * collecting screen, then turns that screen's dismissal extras into collect, battery and sync
 * messages. Bind subscribes to synchronizer completion notifications and Unbind releases that
 * subscription through the shared _token, so the two calls must be paired. The session id from a
 * successful collection is kept in _lastSessionId and handed to the detail screen by the Details
 * command. Sync only publishes a command notification; the sync message itself is refreshed on
 * completion notifications, on the initial update and after a successful collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fabric.BluetoothLE.Core.Contracts;
using Fabric.JobClock;
using Fabric.JobClock.Connecting;
using Fabric.Services;
using ReactiveUI;

namespace Fabric.ViewModels
{
    public class CollectViewModel : BaseViewModel
    {
        #region ICommands

        public RelayCommand CollectCommand { get; private set; }
        public RelayCommand DetailsCommand { get; private set; }
        public RelayCommand SyncCommand { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Builds its own Connector over the Bluetooth service instead of receiving one, so each
        /// instance owns a separate connector. Title and button texts are set once here through L
        /// and are not refreshed anywhere else in this class.
        /// </summary>
        public CollectViewModel(IAnalyticsService analyticsService, IBluetoothLE bluetoothLE, IDataService dataService, ILocalizationService localizationService, INotificationService notificationService, IPermissionService permissionService, ISessionService sessionService) : base(localizationService, sessionService)
        {
            _analyticsService = analyticsService;
            _dataService = dataService;
            _notificationService = notificationService;
            _permissionService = permissionService;

            _connector = new Connector(bluetoothLE);

            CollectCommand = new RelayCommand(Collect);
            DetailsCommand = new RelayCommand(Details);
            SyncCommand = new RelayCommand(Sync);

            // Bootstrap view with values
            Title = L("Collect");
            CollectButtonText = L("Collect");
            DetailsButtonText = L("Details");
            SyncButtonText = L("Sync");
        }

        #endregion

        #region Bindings

        string _collectMessage;
        public string CollectMessage
        {
            get
            {
                return _collectMessage;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref _collectMessage, value);
            }
        }

        string _batteryMessage;
        public string BatteryMessage
        {
            get
            {
                return _batteryMessage;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref _batteryMessage, value);
            }
        }

        string _syncMessage;
        public string SyncMessage
        {
            get
            {
                return _syncMessage;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref _syncMessage, value);
            }
        }

        bool _isDetailsVisible;
        public bool IsDetailsVisible
        {
            get
            {
                return _isDetailsVisible;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref _isDetailsVisible, value);
            }
        }

        string _CollectButtonText;
        public string CollectButtonText
        {
            get
            {
                return _CollectButtonText;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref _CollectButtonText, value);
            }
        }

        string _DetailsButtonText;
        public string DetailsButtonText
        {
            get
            {
                return _DetailsButtonText;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref _DetailsButtonText, value);
            }
        }

        string _syncButtonText;
        public string SyncButtonText
        {
            get
            {
                return _syncButtonText;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref _syncButtonText, value);
            }
        }

        #endregion

        #region Fields, et al

        readonly IAnalyticsService _analyticsService;
        readonly IConnector _connector;
        readonly IDataService _dataService;
        readonly INotificationService _notificationService;
        readonly IPermissionService _permissionService;

        /// <summary>
        /// Session id of the most recent successful collection. It stays Guid.Empty until one
        /// completes, and Details passes whatever value it holds.
        /// </summary>
        Guid _lastSessionId;

        /// <summary>
        /// Subscription handle returned in Bind. Unbind needs it to remove the handler, and a
        /// second Bind without an Unbind in between overwrites the earlier handle.
        /// </summary>
        Guid _token;

        #endregion

        #region IUI

        public override void Bind()
        {
            base.Bind();
            _analyticsService.Show(AnalyticsService.Feature.Collect);
            // Recounts unsent sessions each time a synchronization completes, so SyncMessage
            // follows what is still left to send.
            _token = _notificationService.Subscribe("com.mitato.mobile.net.Synchronizer.COMPLETE", data =>
            {
                SyncMessage = GetSyncMessage();
            });
        }

        public override void Unbind()
        {
            base.Unbind();
            _notificationService.Unsubscribe(_token);
        }

        public override void InitialUpdate()
        {
            SyncMessage = GetSyncMessage();

            // The connector is warmed up once, on the initial update, ahead of any Collect tap.
            _connector.WarmUp();
        }

        public override void ScreenDismissed(Screen screen, string extras)
        {
            // Dismissals of any other screen are ignored; only the collecting screen reports a
            // collection result here.
            if (screen == Screen.Collecting)
            {
                CollectingScreenDismissed(new Extras(extras));
            }
        }

        /// <summary>
        /// Clears the previous outcome first, so a cancel, an unrecognized result or a missing
        /// result leaves the screen blank instead of showing stale messages.
        /// </summary>
        void CollectingScreenDismissed(Extras extras)
        {
            CollectMessage = null;
            BatteryMessage = null;
            IsDetailsVisible = false;

            string result = extras.GetString("result");
            // A dismissal without a result key keeps the cleared state and records no analytics.
            if (result == null)
            {
                return;
            }

            switch (result)
            {
                case "ok":
                    string batteryStatus = L("OK");
                    // A voltage below 2.75 is reported as Low. For example, 2.6 gives "Battery is
                    // Low", while exactly 2.75 gives OK.
                    if (extras.GetDouble("jobClockBattery") < 2.75)
                    {
                        batteryStatus = L("Low");
                    }

                    string serial = extras.GetString("jobClockSerial");
                    DateTime timestamp = extras.GetDateTime("timestamp");
                    int recordCount = extras.GetInt("recordCount");
                    // Looks up the saved clock by serial and collection time so the message can
                    // name its location when one is known.
                    Fabric.Model.DataObjects.JobClock jobClock = _dataService.JobClock.Get(serial, timestamp);

                    // Only exactly one record takes the singular. Zero takes the plural, for
                    // example "Collected 0 time records from <serial>".
                    string suffix = recordCount == 1 ? L("record") : L("records");
                    if (jobClock == null)
                    {
                        CollectMessage = L("Collected {0} time {1} from {2}", recordCount, suffix, serial);
                    }
                    else
                    {
                        CollectMessage = L("Collected {0} time {1} from {2} ({3})", recordCount, suffix, jobClock.LocationName, serial);
                    }

                    BatteryMessage = L("Battery is {0}", batteryStatus);
                    SyncMessage = GetSyncMessage();
                    // Details becomes visible only after a successful collection, together with
                    // the session id it will open.
                    IsDetailsVisible = true;
                    _lastSessionId = extras.GetGuid("sessionId");

                    _analyticsService.Success(AnalyticsService.Feature.Collect, AnalyticsService.Property.Collection);
                    break;
                case "notFound":
                    CollectMessage = L("No JobClocks found");
                    _analyticsService.Failure(AnalyticsService.Feature.Collect, AnalyticsService.Property.Collection);
                    break;
                case "fail":
                    CollectMessage = L("There was a problem reading the JobClock");
                    _analyticsService.Failure(AnalyticsService.Feature.Collect, AnalyticsService.Property.Collection);
                    break;
                // A cancel leaves the cleared messages and records neither success nor failure.
                case "cancel":
                    break;
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// The tap is recorded before the checks run, so taps that fail a check are still counted.
        /// </summary>
        void Collect()
        {
            _analyticsService.Tap(AnalyticsService.Feature.Collect, AnalyticsService.Property.CollectButton);

            if (InitialChecks())
            {
                // No extras are sent. The outcome comes back later through ScreenDismissed as a
                // result string plus its data.
                _navigationService.Present(Id, Screen.Collecting, Extras.Empty);
            }
        }

        void Details()
        {
            _analyticsService.Tap(AnalyticsService.Feature.Collect, AnalyticsService.Property.DetailsButton);
            // Opens the detail screen for the last collected session by passing its id under the
            // sessionId key.
            _navigationService.Present(Id, Screen.CollectionDetail, Extras.Create("sessionId", _lastSessionId));
        }

        void Sync()
        {
            // Publishes a command notification carrying this view model's Id and leaves the sync
            // to whatever subscriber handles "command". The message is updated later by the
            // completion handler set up in Bind.
            _notificationService.Notify("command", new Dictionary<string, string>
            {
                { "action", "sync" },
                { "viewModelId", Id.ToString() }
            });
        }

        #endregion

        #region Utils

        /// <summary>
        /// Performs checks about the state of things needed to collect.
        /// </summary>
        /// <returns><c>true</c>, if checks passes, <c>false</c> otherwise.</returns>
        bool InitialChecks()
        {
            // Checks run in order and stop at the first failure, so only one reason is shown at a
            // time: no Bluetooth hardware, then Bluetooth off, then the missing location
            // permission.
            if (!_connector.IsAvailable)
            {
                CollectMessage = L("This device doesn't have Bluetooth");
                return false;
            }

            if (!_connector.IsOn)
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

        string GetSyncMessage()
        {
            // Counts every stored session not yet sent, reading the whole session list on each
            // call.
            int sessionCount = _dataService.Session.Get().Count(x => !x.IsSent);

            switch (sessionCount)
            {
                // For example, 0 unsent gives "All collections sent", 1 gives the singular text
                // and 3 gives "3 collections to send".
                case 0:
                    return L("All collections sent");
                case 1:
                    return L("1 collection to send");
                default:
                    return L("{0} collections to send", sessionCount);
            }
        }

        #endregion
    }
}
