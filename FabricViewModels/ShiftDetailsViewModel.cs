/*
 * Carries shift data from the schedule screen and shows one shift's location as a name, a street
 * line and a city/state/zip line, with a directions action. ClockInParameters and
 * ShiftDetailsParameters are the arguments of the schedule screen's clock-in and details commands.
 * ShiftDetailsViewModel reads the location from its extras in InitialUpdate and derives the
 * empty-address flag, the partial-address flag and the formatted city line. GetDirectionsCommand
 * then passes the combined address to the directions service. InitialUpdate has to run before the
 * command, since Address and CityStateZip are set only there.
 */
using Fabric.Services;
using Fabric.Services.Interfaces;
using Fabric.ViewModels.Utils;
using ReactiveUI;
using System;

namespace Fabric.ViewModels
{
    /// <summary>
    /// Argument of the clock-in command; ScheduleViewModel.ClockIn copies these fields into the
    /// clock-in screen's extras, with the Guids as strings.
    /// </summary>
    public class ClockInParameters
    {
        public string LocationName { get; set; }
        public Guid LocationId { get; set; }
        public string CostCodeName { get; set; }
        public Guid CostCodeId { get; set; }
    }

    /// <summary>
    /// Argument of the shift-details command; null coordinates become 0.0 when
    /// ScheduleViewModel.ShowDetails packs them into extras.
    /// </summary>
    public class ShiftDetailsParameters
    {
        public string LocationName { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string LocationCity { get; set; }
        public string LocationState { get; set; }
        public string LocationZipCode { get; set; }
        public double? LocationLatitude { get; set; }
        public double? LocationLongitude { get; set; }
    }

    public class ShiftDetailsViewModel : BaseViewModel
    {
        private readonly IDirectionsService _directionService;

        private string _noAddressAvailableLabelText;
        public string NoAddressAvailableLabelText
        {
            get { return _noAddressAvailableLabelText; }
            set
            {
                this.RaiseAndSetIfChanged(ref _noAddressAvailableLabelText, value);
            }
        }

        /// <summary>
        /// True when the street, city, state and zip are all empty; the partial-address check is
        /// skipped in that case.
        /// </summary>
        private bool _isAnEmptyLocationAddress;
        public bool IsAnEmptyLocationAddress
        {
            get { return _isAnEmptyLocationAddress; }
            set
            {
                this.RaiseAndSetIfChanged(ref _isAnEmptyLocationAddress, value);
            }
        }

        private string _locationName;
        public string LocationName
        {
            get { return _locationName; }
            set
            {
                this.RaiseAndSetIfChanged(ref _locationName, value);
            }
        }

        private string _address;
        public string Address
        {
            get { return _address; }
            set
            {
                this.RaiseAndSetIfChanged(ref _address, value);
            }
        }

        private string _cityStateZip;
        public string CityStateZip
        {
            get { return _cityStateZip; }
            set
            {
                this.RaiseAndSetIfChanged(ref _cityStateZip, value);
            }
        }

        private string _getDirectionsButtonText;
        public string GetDirectionsButtonText
        {
            get { return _getDirectionsButtonText; }
            set
            {
                this.RaiseAndSetIfChanged(ref _getDirectionsButtonText, value);
            }
        }

        /// <summary>
        /// Stays false when the address is entirely empty; set only in InitialUpdate.
        /// </summary>
        private bool _showPartialAddressWarning;
        public bool ShowPartialAddressWarning
        {
            get { return _showPartialAddressWarning; }
            set
            {
                this.RaiseAndSetIfChanged(ref _showPartialAddressWarning, value);
            }
        }

        private string _partialAddressWarningMessage;
        public string PartialAddressWarningMessage
        {
            get { return _partialAddressWarningMessage; }
            set
            {
                this.RaiseAndSetIfChanged(ref _partialAddressWarningMessage, value);
            }
        }

        /// <summary>
        /// Raw location parts read from extras in InitialUpdate; FormatAddress and the empty and
        /// partial checks work from these.
        /// </summary>
        private string _locationCity;
        private string _locationState;
        private string _locationZipCode;
        private double _locationLatitude;
        private double _locationLongitude;
        private string _locationAddressLine2;
        private string _locationAddressLine1;

        public RelayCommand GetDirectionsCommand { get; }

        public ShiftDetailsViewModel(ILocalizationService localizationService, ISessionService sessionService, IDirectionsService directionService) : base(localizationService, sessionService)
        {
            GetDirectionsButtonText = L("Directions").ToUpper();
            NoAddressAvailableLabelText = L("No address information provided");
            PartialAddressWarningMessage = L("Partial addresses may give inaccurate map results");
            GetDirectionsCommand = new RelayCommand(OnGetDirectionsCommand);
            _directionService = directionService;
        }

        public override void InitialUpdate()
        {
            base.InitialUpdate();

            _locationCity = _extras.GetString(Constants.ExtraKeys.LocationCity);
            _locationState = _extras.GetString(Constants.ExtraKeys.LocationState);
            _locationZipCode = _extras.GetString(Constants.ExtraKeys.LocationZipCode);
            _locationLatitude = _extras.GetDouble(Constants.ExtraKeys.LocationLatitude);
            _locationLongitude = _extras.GetDouble(Constants.ExtraKeys.LocationLongitude);
            _locationAddressLine1 = _extras.GetString(Constants.ExtraKeys.AddressLine1);
            _locationAddressLine2 = _extras.GetString(Constants.ExtraKeys.AddressLine2);
            LocationName = _extras.GetString(Constants.ExtraKeys.LocationName);
            Address = (_locationAddressLine1 + " " + _locationAddressLine2).Trim();

            IsAnEmptyLocationAddress = Address.IsNullOrEmpty()
                                && _locationCity.IsNullOrEmpty()
                                && _locationState.IsNullOrEmpty()
                                && _locationZipCode.IsNullOrEmpty();

            if (!IsAnEmptyLocationAddress)
            {
                ShowPartialAddressWarning = _locationAddressLine1.IsNullOrEmpty()
                                            || _locationCity.IsNullOrEmpty()
                                            || _locationState.IsNullOrEmpty()
                                            || _locationZipCode.IsNullOrEmpty();
            }

            CityStateZip = FormatAddress();
        }

        /// <summary>
        /// Builds the second address line from whichever parts exist. City C, state S and zip Z
        /// give "C, S Z"; without a state it is "C Z", and without a city it is "S Z". A zip alone
        /// gives "Z", and no parts give an empty string.
        /// </summary>
        private string FormatAddress()
        {
            var result = "";
            if (!_locationCity.IsNullOrEmpty() && !_locationState.IsNullOrEmpty())
            {
                result += _locationCity + ", " + _locationState + " " + _locationZipCode;
            }
            else if (!_locationCity.IsNullOrEmpty())
            {
                result += _locationCity + " " + _locationZipCode;
            }
            else if (!_locationState.IsNullOrEmpty())
            {
                result += _locationState + " " + _locationZipCode;
            }
            else if (!_locationZipCode.IsNullOrEmpty())
            {
                result += _locationZipCode;
            }
            return result;
        }

        void OnGetDirectionsCommand()
        {
            // The query is Address and CityStateZip joined by one space; for example, street line
            // L with "C, S Z" gives "L C, S Z".
            _directionService.GetDirectionsTo(Address + " " + CityStateZip);
        }
    }
}
