/*
 * Identifies a JobClock. Identify runs IdentifyingResult.CheckBluetooth and either shows the
 * problem text or presents the Identifying screen. When that screen is dismissed, ScreenDismissed
 * turns its extras into IdentifyMessage and BatteryMessage. It stores the serial only for an "ok"
 * result and logs analytics: success for "ok", failure for any other result except "cancel".
 * Assign sends a "command" notification carrying action "assign", this view model's Id and
 * JobClockSerial. The connector is created in the constructor, warmed up in InitialUpdate, and
 * used for the Bluetooth checks.
 */
using System.Collections.Generic;
using Fabric.BluetoothLE.Core.Contracts;
using Fabric.JobClock.Connecting;
using Fabric.Services;
using ReactiveUI;

namespace Fabric.ViewModels
{
    /// <summary>
    /// Identifies the JobClock in range through the Identifying screen and shows its serial,
    /// location and battery. Assigning it to a location is done by the host app, which is sent the
    /// "assign" command and sets the message and the Assign button's visibility.
    /// </summary>
    public class IdentifyViewModel : BaseViewModel
    {
        #region ICommands

        public RelayCommand IdentifyCommand { get; private set; }
        public RelayCommand AssignCommand { get; private set; }

        #endregion

        #region Constructors

        public IdentifyViewModel(IAnalyticsService analyticsService, IBluetoothLE bluetoothLE, ILocalizationService localizationService, INotificationService notificationService, IPermissionService permissionService, ISessionService sessionService) : base(localizationService, sessionService)
        {
            _analyticsService = analyticsService;
            _notificationService = notificationService;
            _permissionService = permissionService;

            // Built directly from the Bluetooth service rather than injected. Here it is only used
            // for the availability and on-state checks and for WarmUp.
            _connector = new Connector(bluetoothLE);

            IdentifyCommand = new RelayCommand(Identify);
            AssignCommand = new RelayCommand(Assign);

            Title = L("Identify");
            IdentityButtonText = L("Identify");
            // The setter raises a change notification, unlike the plain auto-properties used for
            // button texts in MoveViewModel.
            AssignButonText = L("Assign");
        }

        #endregion

        #region Bindings

        string _identityButtonText;
        public string IdentityButtonText
        {
            get { return _identityButtonText; }
            set { this.RaiseAndSetIfChanged(ref _identityButtonText, value); }
        }

        string _assignButonText;
        public string AssignButonText
        {
            get { return _assignButonText; }
            set { this.RaiseAndSetIfChanged(ref _assignButonText, value); }
        }

        string _identifyMessage;
        public string IdentifyMessage
        {
            get { return _identifyMessage; }
            set { this.RaiseAndSetIfChanged(ref _identifyMessage, value); }
        }

        string _batteryMessage;
        public string BatteryMessage
        {
            get { return _batteryMessage; }
            set { this.RaiseAndSetIfChanged(ref _batteryMessage, value); }
        }

        bool _isAssignVisible;
        public bool IsAssignVisible
        {
            get { return _isAssignVisible; }
            set { this.RaiseAndSetIfChanged(ref _isAssignVisible, value); }
        }

        /// <summary>
        /// The serial of the last JobClock identified, or null.
        /// </summary>
        public string JobClockSerial { get; private set; }

        #endregion

        #region Fields, et al

        readonly IAnalyticsService _analyticsService;
        readonly IConnector _connector;
        readonly INotificationService _notificationService;
        readonly IPermissionService _permissionService;

        #endregion

        #region IUI

        public override void Bind()
        {
            base.Bind();
            // Records a screen show each time the view model is bound.
            _analyticsService.Show(AnalyticsService.Feature.Identify);
        }

        public override void InitialUpdate()
        {
            base.InitialUpdate();
            // Warms the connector once the initial update runs, before the user can tap Identify.
            _connector.WarmUp();
        }

        public override void ScreenDismissed(Screen screen, string extras)
        {
            base.ScreenDismissed(screen, extras);

            if (screen == Screen.Identifying)
            {
                var result = new Extras(extras);
                // Clears the serial before reading the result. After a failed or cancelled attempt
                // JobClockSerial is null, so an earlier serial is not carried over to Assign.
                JobClockSerial = null;
                // Message returns null for "cancel", so a cancelled attempt blanks the previous
                // message rather than keeping it.
                IdentifyMessage = IdentifyingResult.Message(result, _localizationService);
                BatteryMessage = IdentifyingResult.BatteryMessage(result, _localizationService);

                // "ok" logs success, "cancel" logs nothing, and any other value (such as
                // "notFound" or "fail") logs a failure.
                if (result.GetString("result") == "ok")
                {
                    JobClockSerial = result.GetString(IdentifyingViewModel.OutputSerialKey);
                    _analyticsService.Success(AnalyticsService.Feature.Identify, AnalyticsService.Property.Identification);
                }
                else if (result.GetString("result") != "cancel")
                {
                    _analyticsService.Failure(AnalyticsService.Feature.Identify, AnalyticsService.Property.Identification);
                }
            }
        }

        #endregion

        #region Commands

        void Identify()
        {
            _analyticsService.Tap(AnalyticsService.Feature.Identify, AnalyticsService.Property.IdentifyButton);

            // The checks run in order (hardware, then Bluetooth on, then location permission), and
            // the first one that fails is the text shown. No screen is presented in that case.
            var problem = IdentifyingResult.CheckBluetooth(_connector, _permissionService, _localizationService);
            if (problem != null)
            {
                IdentifyMessage = problem;
                return;
            }

            // Passes this view model's Id along with the screen; the outcome comes back through
            // ScreenDismissed with Screen.Identifying.
            _navigationService.Present(Id, Screen.Identifying, Extras.Empty);
        }

        void Assign()
        {
            _analyticsService.Tap(AnalyticsService.Feature.Identify, AnalyticsService.Property.AssignButton);

            // The payload holds three string entries. The serial is sent under
            // IdentifyingViewModel.OutputSerialKey, the same key the Identifying screen's result
            // uses.
            _notificationService.Notify("command", new Dictionary<string, string>
            {
                { "action", "assign" },
                { "viewModelId", Id.ToString() },
                { IdentifyingViewModel.OutputSerialKey, JobClockSerial }
            });
        }

        #endregion
    }
}
