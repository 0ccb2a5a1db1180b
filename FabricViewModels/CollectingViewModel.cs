/*
 * Runs one data collection from a JobClock over Bluetooth LE as soon as the screen first updates.
 * Collect connects, authenticates, reads the configuration and the records, and saves them as an
 * unsent Session. It then marks the data collected, sets the clock's time, sends a daylight-saving
 * request to model 2 clocks, and disconnects. The screen is then dismissed with result extras.
 * Dismiss can cancel only while the connector is discovering. Failures are turned into "cancel",
 * "notFound" or "fail" results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fabric.BluetoothLE.Core.Contracts;
using Fabric.Extensions;
using Fabric.JobClock;
using Fabric.JobClock.Commanding;
using Fabric.JobClock.Connecting;
using Fabric.Model.DataObjects;
using Fabric.Services;
using ReactiveUI;
using Splat;
using Record = Fabric.Model.DataObjects.Record;

namespace Fabric.ViewModels
{
    /// <summary>
    /// The connector is created here from the Bluetooth LE service and used only by this view
    /// model's Collect and Dismiss.
    /// </summary>
    public class CollectingViewModel : BaseViewModel
    {
        private string _status;
        public string Status { get => _status; set => this.RaiseAndSetIfChanged(ref _status, value); }

        private bool _isCancelVisible;
        public bool IsCancelVisible { get => _isCancelVisible; set => this.RaiseAndSetIfChanged(ref _isCancelVisible, value); }

        private readonly IAsyncUpdate _asyncUpdate;
        private readonly IConnector _connector;
        private readonly IDataService _dataService;
        private readonly IDateTimeService _dateTimeService;
        private readonly IUserSettings _userSettings;

        public CollectingViewModel(IAsyncUpdate asyncUpdate, IBluetoothLE bluetoothLE, IDataService dataService, IDateTimeService dateTimeService, ILocalizationService localizationService, ISessionService sessionService, IUserSettings userSettings)
            : base(localizationService, sessionService)
        {
            _asyncUpdate = asyncUpdate;
            _dataService = dataService;
            _dateTimeService = dateTimeService;
            _userSettings = userSettings;
            _connector = new Connector(bluetoothLE);

            Title = L("Collect");
        }

        public override void InitialUpdate()
        {
            base.InitialUpdate();
            // Hands Collect to the async updater rather than awaiting it, so InitialUpdate returns
            // at once.
            _asyncUpdate.Update(Collect);
        }

        /// <summary>
        /// Only a connection still discovering the clock can be cancelled; the cancelled Connect then
        /// throws ConnectCancelledException, which Collect turns into a "cancel" result.
        /// </summary>
        protected override void Dismiss()
        {
            if (_connector.State == State.Discovering)
            {
                _connector.Cancel().Forget();
            }
        }

        private async Task Collect()
        {
            try
            {
                // The cancel button is visible only until Connect returns, matching the
                // Discovering-only cancellation in Dismiss.
                IsCancelVisible = true;
                
                // Discards cached time-zone data, so local-time values computed later in this run
                // reflect the device's current zone.
                TimeZoneInfo.ClearCachedData();

                Status = L("Connecting to JobClock");
                await _connector.Connect();
                IsCancelVisible = false;

                Status = L("Reading JobClock");
                // Responses come back untyped and are cast. A response of another type throws
                // InvalidCastException, which ends in the "fail" result.
                var auth = (AuthenticateResponse)await _connector.Invoke(new AuthenticateCommand());
                var config = (GetConfigurationResponse)await _connector.Invoke(new GetConfigurationCommand());

                GetDataResponse data;

                // A date range is requested only when both rangeBegin and rangeEnd extras are
                // present; with only one of them, all data is read.
                if (_extras.HasExtra("rangeBegin") && _extras.HasExtra("rangeEnd"))
                {
                    var request = new GetSpecificDataRequest
                    {
                        StartDateTime = _extras.GetDateTime("rangeBegin"),
                        StopDateTime = _extras.GetDateTime("rangeEnd")
                    };

                    Trace.Message(request.ToString());

                    data = (GetDataResponse)await _connector.Invoke(new GetDataCommand(request));
                }
                else
                {
                    data = (GetDataResponse)await _connector.Invoke(new GetDataCommand());
                }

                var records = new List<Record>();

                foreach (var record in data.Records)
                {
                    // The serial is derived from family code and button id, and the record's type
                    // is derived from that serial.
                    var serial = KeytabUtils.ConvertButtonIdToSerialNumber(record.FamilyCode, record.ButtonId);

                    records.Add(new Record
                    {
                        Timestamp = record.Timestamp,
                        KeytabSerial = serial,
                        Type = JobClock.Utils.RecordTypeForKeytabSerial(serial)
                    });
                }

                // The same session id and timestamp go into the result extras, linking the
                // caller's result to this saved session.
                var sessionId = Guid.NewGuid();
                var timestamp = _dateTimeService.Now;

                // The session is stored before MarkDataCollected is sent. If a later step throws,
                // the records are already saved locally even though the result is "fail".
                _dataService.Session.Add(new Session
                {
                    Id = sessionId,
                    IsSent = false,
                    Timestamp = timestamp,
                    Clock = auth.DateTime,
                    Serial = config.DeviceId.ToString("X"),
                    Voltage = auth.Voltage,
                    FirmwareVersion = config.FirmwareVersion,
                    HardwareVersion = config.HardwareVersion,
                    Model = config.Model,
                    Records = records
                });

                await _connector.Invoke(new MarkDataCollectedCommand());
                
                // Sets the clock to the phone's current time after the data has been read and
                // marked.
                await _connector.Invoke(new SetTimeCommand(new SetTimeRequest
                {
                    DateTime = _dateTimeService.Now
                }));

                // Daylight-saving settings go only to model 2 clocks, and only when
                // CreateSetDstRequest returns a request.
                if (config.Model == 2)
                {
                    var dstRequest = JobClock.Utils.CreateSetDstRequest(_userSettings);

                    if (dstRequest != null)
                    {
                        await _connector.Invoke(new SetDaylightSavingsTimeCommand(dstRequest));
                    }
                }

                Status = L("Disconnecting");
                await _connector.Disconnect();

                // The serial is in uppercase hex; for example, DeviceId 255 becomes "FF".
                // recordCount counts only Keytab records, not every record read.
                var extras = Extras.Create("result", "ok");
                extras.Put("jobClockSerial", config.DeviceId.ToString("X"));
                extras.Put("timestamp", timestamp);
                extras.Put("jobClockBattery", auth.Voltage);
                extras.Put("recordCount", records.Count(x => x.Type == RecordType.Keytab));
                extras.Put("sessionId", sessionId);

                // Echoes the requested range back so the caller can tell which range was
                // collected.
                if (_extras.HasExtra("rangeBegin") && _extras.HasExtra("rangeEnd"))
                {
                    extras.Put("rangeBegin", _extras.GetDateTime("rangeBegin"));
                    extras.Put("rangeEnd", _extras.GetDateTime("rangeEnd"));
                }
    
                _navigationService.Dismiss(Id, Screen, extras);
            }
            catch (Exception ex)
            {
                // Tries to leave the clock disconnected before reporting the failure, but only if
                // a connection exists.
                if (_connector.IsConnected)
                {
                    Status = L("Disconnecting");
                    await _connector.Disconnect();
                }

                // Cancellation and discovery failure get their own results; any other exception is
                // logged and reported as "fail".
                if (ex is ConnectCancelledException)
                {
                    _navigationService.Dismiss(Id, Screen, Extras.Create("result", "cancel"));
                }
                else if (ex is DiscoveryFailedException)
                {
                    _navigationService.Dismiss(Id, Screen, Extras.Create("result", "notFound"));
                }
                else
                {
                    // The null-conditional operator leaves the text after "/" empty when there is
                    // no inner exception.
                    LogHost.Default.Info("CGVM: " + ex.Message + "/" + ex.InnerException?.Message);
                    _navigationService.Dismiss(Id, Screen, Extras.Create("result", "fail"));
                }
            }
        }
    }
}
