/*
 * Shows one collected session. InitialUpdate reads the session id from the screen extras, then
 * fills the clock name, time, time-record count and battery status, and rebuilds the record list.
 * Records are listed newest first. Time records are titled with a keytab name looked up for the
 * session time, and other record types with a localized label from NameForRecordType. The list is
 * replaced in a single BeginUpdate/Set/CommitUpdate batch, and IsItemsListEmpty is set from the
 * new items afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fabric.Model.DataObjects;
using Fabric.Services;
using ReactiveUI;

namespace Fabric.ViewModels
{
    public class CollectionDetailViewModel : BaseViewModel, IListableViewModel<CollectionDetailItem>
    {
        #region Constructors

        public CollectionDetailViewModel(IAnalyticsService analyticsService, IDataService dataService, ILocalizationService localizationService, ISessionService sessionService) : base(localizationService, sessionService)
        {
            _analyticsService = analyticsService;
            _dataService = dataService;

            // The list instance is created once and later refilled in place, so anything bound to
            // Items keeps the same object.
            _items = new ObservableList<CollectionDetailItem>();

            Title = L("Collection Details");
            EmptyMessage = L("No records");
            DateHeadingText = L("Date");
            BatteryHeadingText = L("Battery");
            CollectedHeadingText = L("Collected");
            RecordsHeadingText = L("Records");
        }

        #endregion

        #region Bindings

        string _timestamp;
        public string Timestamp
        {
            get
            {
                return _timestamp;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref _timestamp, value);
            }
        }

        string _jobClockName;
        public string JobClockName
        {
            get
            {
                return _jobClockName;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref _jobClockName, value);
            }
        }

        string _batteryStatus;
        public string BatteryStatus
        {
            get
            {
                return _batteryStatus;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref _batteryStatus, value);
            }
        }

        string _recordCount;
        public string RecordCount
        {
            get
            {
                return _recordCount;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref _recordCount, value);
            }
        }

        ObservableList<CollectionDetailItem> _items;
        public ObservableList<CollectionDetailItem> Items
        {
            get
            {
                return _items;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref _items, value);
            }
        }

        bool _isItemsListVisible;
        /// <summary>
        /// Set by InitialUpdate to true when the rebuilt list has no items, and to false otherwise.
        /// </summary>
        public bool IsItemsListEmpty
        {
            get
            {
                return _isItemsListVisible;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref _isItemsListVisible, value);
            }
        }

        string _emptyMessage;
        public string EmptyMessage
        {
            get
            {
                return _emptyMessage;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref _emptyMessage, value);
            }
        }

        string _dateHeadingText;
        public string DateHeadingText
        {
            get
            {
                return _dateHeadingText;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref _dateHeadingText, value);
            }
        }

        string _batteryHeadingText;
        public string BatteryHeadingText
        {
            get
            {
                return _batteryHeadingText;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref _batteryHeadingText, value);
            }
        }

        string _collectedHeadingText;
        public string CollectedHeadingText
        {
            get
            {
                return _collectedHeadingText;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref _collectedHeadingText, value);
            }
        }

        string _recordsHeadingText;
        public string RecordsHeadingText
        {
            get
            {
                return _recordsHeadingText;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref _recordsHeadingText, value);
            }
        }

        #endregion

        #region Fields, et al

        readonly IAnalyticsService _analyticsService;
        readonly IDataService _dataService;

        #endregion

        #region IUI

        public override void Bind()
        {
            base.Bind();
            _analyticsService.Show(AnalyticsService.Feature.CollectionDetail);
        }

        public override void InitialUpdate()
        {
            base.InitialUpdate();
            // The session id arrives in the screen extras under sessionId, as sent by the collect
            // screen's Details command and by the list screen's ShowItem.
            Session session = _dataService.Session.Get(_extras.GetGuid("sessionId"));

            // Name or serial will both display with formatting
            Fabric.Model.DataObjects.JobClock jobClock = _dataService.JobClock.Get(session.Serial, session.Timestamp);
            // Without a saved clock for this serial and time, only the serial is shown. Otherwise
            // the name reads "Location (serial)".
            if (jobClock == null)
            {
                JobClockName = session.Serial;
            }
            else
            {
                JobClockName = $"{jobClock.LocationName} ({session.Serial})";
            }
            
            Timestamp = _localizationService.PreciseTimeWithDate(session.Timestamp);

            // Display singular or plural units
            int recordCount = session.Records.Count(x => x.Type == RecordType.Keytab);
            // Only Keytab records count as time records. Other types still appear in the list, so
            // 5 keytab records plus 2 others show "5 time records" over a list of 7 items.
            if (recordCount == 1)
            {
                // ex: 1 time record
                RecordCount = L("1 time record");
            }
            else
            {
                // ex: 5 time records
                RecordCount = L("{0} time records", recordCount);
            }

            // Uses the same 2.75 threshold as the collect screen, so a voltage of exactly 2.75 is
            // OK.
            const double BatteryNormal = 2.75;
            if (session.Voltage < BatteryNormal)
            {
                BatteryStatus = L("Low");
            }
            else
            {
                BatteryStatus = L("OK");
            }

            // Create items for display
            var newItems = new List<CollectionDetailItem>();
            // Keytab names are fetched once for the session time, keyed by keytab serial, instead
            // of once per record.
            Dictionary<string, string> keytabs = _dataService.Keytab.Get(session.Timestamp);
            foreach (Record record in session.Records.OrderByDescending(x => x.Timestamp))
            {
                string title = string.Empty;
                if (record.Type == RecordType.Keytab)
                {
                    // A keytab serial with no saved name falls back to the raw serial as the
                    // title.
                    if (keytabs.ContainsKey(record.KeytabSerial))
                    {
                        title = keytabs[record.KeytabSerial];
                    }
                    else
                    {
                        title = record.KeytabSerial;
                    }
                }
                else
                {
                    // Records that are not time records get a localized label for their type. A
                    // type not covered there throws and ends the whole update before the list is
                    // replaced.
                    title = NameForRecordType(record.Type);
                }

                var item = new CollectionDetailItem
                {
                    Title = title,
                    Subtitle = _localizationService.PreciseTimeWithDate(record.Timestamp)
                };
                newItems.Add(item);
            }

            // Set runs between BeginUpdate and CommitUpdate and replaces the entire contents of
            // the existing list rather than assigning a new one.
            Items.BeginUpdate();
            Items.Set(newItems);
            Items.CommitUpdate();
            IsItemsListEmpty = !newItems.Any();
        }

        /// <summary>
        /// Maps each record type to its localized display label. Any value outside the listed cases
        /// throws an ArgumentException with that value in the message.
        /// </summary>
        string NameForRecordType(RecordType recordType)
        {
            switch (recordType)
            {
                case RecordType.Keytab:
                    return L("Keytab");
                case RecordType.BluetoothStarted:
                    return L("Bluetooth Started");
                case RecordType.BluetoothStopped:
                    return L("Bluetooth Stopped");
                case RecordType.DstBackward:
                    return L("Daylight Savings Backward");
                case RecordType.DstForward:
                    return L("Daylight Savings Forward");
                case RecordType.PreviousTime:
                    return L("Previous Time");
                case RecordType.NewTime:
                    return L("New Time");
                case RecordType.ClockReset:
                    return L("Clock Reset");
                case RecordType.Unknown:
                    return L("Unknown");
                default:
                    throw new ArgumentException($"Unrecognized RecordType: {recordType}");
            }
        }

        #endregion
    }
}
