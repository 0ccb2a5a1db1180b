/*
 * Connects to a JobClock over Bluetooth, reads its identity, sets its clock and dismisses with a
 * result. Identify runs through the async update on the initial update and goes through these
 * steps: connect, authenticate, read the configuration, set the time to now, optionally set
 * daylight saving, then disconnect. On success it reports the battery voltage, hex serial and any
 * saved location. Failures disconnect if still connected, then map the exception to a result code.
 */
using System;
using System.Threading.Tasks;
using Fabric.BluetoothLE.Core.Contracts;
using Fabric.JobClock;
using Fabric.JobClock.Commanding;
using Fabric.JobClock.Connecting;
using Fabric.ViewModels.JobClock;
using Fabric.Extensions;
using Fabric.Services;
using ReactiveUI;
using Splat;

namespace Fabric.ViewModels
{
    public class IdentifyingViewModel : BaseViewModel
    {
        /// <summary>
        /// Keys under which a successful result returns data to the presenting screen.
        /// </summary>
        public const String OutputLocationIdKey = "locationId";
        public const String OutputLocationNameKey = "locationName";
        public const String OutputBatteryKey = "jobClockBattery";
        public const String OutputSerialKey = "jobClockSerial";

        #region Constructors

        /// <summary>
        /// Like the collect screen, it creates its own Connector over the Bluetooth service.
        /// </summary>
        public IdentifyingViewModel(IAsyncUpdate asyncUpdate, IBluetoothLE bluetoothLE, IDataService dataService, IDateTimeService dateTimeService, ILocalizationService localizationService, ISessionService sessionService, IUserSettings userSettings) : base(localizationService, sessionService)
        {
            _asyncUpdate = asyncUpdate;
            _dataService = dataService;
            _dateTimeService = dateTimeService;
            _userSettings = userSettings;

            _connector = new Connector(bluetoothLE);

            // Bootstrap view with values
            Title = L("Identify");
        }

        #endregion

        #region Bindings

        String _status;
        public String Status
        {
            get
            {
                return _status;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref _status, value);
            }
        }

        #endregion

        #region Fields, et al.

        readonly IAsyncUpdate _asyncUpdate;
        readonly IConnector _connector;
        readonly IDataService _dataService;
        readonly IDateTimeService _dateTimeService;
        readonly IUserSettings _userSettings;

        #endregion

        #region IUI

        public override void InitialUpdate()
        {
            base.InitialUpdate();
            // Identification starts as soon as the screen first updates; no user action is needed
            // to begin it.
            _asyncUpdate.Update(Identify, spawnThread: false, ignoreResult: false);
        }

        protected override void Dismiss()
        {
            // Only a connection still discovering the clock is cancelled on dismissal. Forget
            // discards the task, so Dismiss does not wait for the cancel to finish.
            if (_connector.State == State.Discovering)
            {
                _connector.Cancel().Forget();
            }
        }

        #endregion

        #region Utils

        async Task Identify()
        {
            try
            {
                Status = L("Connecting to JobClock");
                await _connector.Connect();

                Status = L("Reading JobClock");
                // Authentication comes first, and its response supplies the battery voltage
                // reported later. If Invoke returns a different response type, the cast throws and
                // ends in the fail result.
                var authResponse = (AuthenticateResponse)await _connector.Invoke(new AuthenticateCommand());
                var configResponse = (GetConfigurationResponse)await _connector.Invoke(new GetConfigurationCommand());
                // The clock is set to this device's current time on every identification.
                await _connector.Invoke(new SetTimeCommand(new SetTimeRequest { DateTime = _dateTimeService.Now }));
                // Only model 2 gets a daylight-saving update, and only when CreateSetDstRequest
                // returns a request for the user's settings.
                if (configResponse.Model == 2)
                {
                    var request = JobClock.Utils.CreateSetDstRequest(_userSettings);
                    if (request != null)
                    {
                        await _connector.Invoke(new SetDaylightSavingsTimeCommand(request));
                    }
                }

                Status = L("Disconnecting");
                // The clock is disconnected on the success path before any result is built, so the
                // catch block only has to disconnect when an earlier step failed.
                await _connector.Disconnect();

                var extras = Extras.Create("result", "ok");

                // The voltage is stored unconverted. The collect screen compares it against 2.75.
                extras.Put(OutputBatteryKey, authResponse.Voltage);

                // Serial is the device id written in hexadecimal
                extras.Put(OutputSerialKey, configResponse.DeviceId.ToString("X"));

                // Previously saved locationId and locationName
                var jobClock = _dataService.JobClock.Get(configResponse.DeviceId.ToString("X"), _dateTimeService.Now);
                // Location keys are added only when a clock is saved for this serial at the
                // current time. For example, DeviceId 255 becomes the serial "FF".
                if (jobClock != null)
                {
                    extras.Put(OutputLocationIdKey, jobClock.LocationId);
                    extras.Put(OutputLocationNameKey, jobClock.LocationName);
                }

                // Dismisses with "ok" plus the battery, the serial and any location found.
                _navigationService.Dismiss(Id, Screen, extras);
            }
            catch (Exception e)
            {
                // Disconnects on any failure so the clock is not left connected. Result codes
                // match those handled by CollectViewModel: "cancel", "notFound", "fail" and "ok".
                if (_connector.IsConnected)
                {
                    Status = L("Disconnecting");
                    await _connector.Disconnect();
                }

                // Cancellation and failed discovery get their own codes. Every other exception is
                // logged, including any inner message, and reported as "fail".
                if (e is ConnectCancelledException)
                {
                    _navigationService.Dismiss(Id, Screen, Extras.Create("result", "cancel"));
                }
                else if (e is DiscoveryFailedException)
                {
                    _navigationService.Dismiss(Id, Screen, Extras.Create("result", "notFound"));
                }
                else
                {
                    LogHost.Default.Info($"IGVM: {e.Message}/{e.InnerException?.Message}");
                    _navigationService.Dismiss(Id, Screen, Extras.Create("result", "fail"));
                }
            }
        }

        #endregion
    }
}
