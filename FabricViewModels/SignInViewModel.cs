/*
 * Collects a PIN from keypad commands and hands it to the notification service as a sign-in
 * request, without checking it here. Real digits build up in _pin while PinText shows one bullet
 * per accepted digit. AddDigit and Reset are the only places that change both. IsErrorVisible acts
 * as a lock: ShowError clears the entry and raises it for two seconds, and while it is set
 * AddDigit, Clear and SignIn all return early. Whether the job clock button is visible is decided
 * once, in the constructor, from the device platform.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using Fabric.Services;
using ReactiveUI;

namespace Fabric.ViewModels
{
    public class SignInViewModel : BaseViewModel
    {
        public RelayCommand<string> AddDigitCommand { get; private set; }

        public RelayCommand ClearCommand { get; private set; }

        public RelayCommand SignInCommand { get; private set; }

        public RelayCommand ShowErrorCommand { get; private set; }

        public RelayCommand ShowHelpCommand { get; private set; }

        public RelayCommand ShowJobClockCommand { get; private set; }

        #region Properties

        private string _pinText;
        public string PinText
        {
            get { return _pinText; }
            set { this.RaiseAndSetIfChanged(ref _pinText, value); }
        }

        private bool _isHintVisible;
        public bool IsHintVisible
        {
            get { return _isHintVisible; }
            set { this.RaiseAndSetIfChanged(ref _isHintVisible, value); }
        }

        private bool _isErrorVisible;
        public bool IsErrorVisible
        {
            get { return _isErrorVisible; }
            set { this.RaiseAndSetIfChanged(ref _isErrorVisible, value); }
        }

        private bool _isJobClockButtonVisible;
        public bool IsJobClockButtonVisible
        {
            get { return _isJobClockButtonVisible; }
            set { this.RaiseAndSetIfChanged(ref _isJobClockButtonVisible, value); }
        }

        #endregion

        private readonly IAnalyticsService _analyticsService;
        private readonly IDataService _dataService;
        private readonly IDeviceInfoService _deviceInfoService;
        private readonly INotificationService _notificationService;
        private readonly IUserSettings _userSettings;

        /// <summary>
        /// Holds the digits actually typed, while PinText holds only the masking bullets, so the
        /// PIN never reaches the bound display text.
        /// </summary>
        private string _pin;

        public SignInViewModel(IAnalyticsService analyticsService,
                               IDataService dataService,
                               IDeviceInfoService deviceInfoService,
                               ILocalizationService localizationService,
                               INotificationService notificationService,
                               ISessionService sessionService,
                               IUserSettings userSettings)
            : base(localizationService, sessionService)
        {
            _analyticsService = analyticsService;
            _dataService = dataService;
            _deviceInfoService = deviceInfoService;
            _notificationService = notificationService;
            _userSettings = userSettings;

            AddDigitCommand = new RelayCommand<string>(AddDigit);
            ClearCommand = new RelayCommand(Clear);
            SignInCommand = new RelayCommand(SignIn);
            ShowErrorCommand = new RelayCommand(ShowError);
            ShowHelpCommand = new RelayCommand(ShowHelp);
            ShowJobClockCommand = new RelayCommand(ShowJobClock);

            _pin = string.Empty;
            PinText = string.Empty;
            IsHintVisible = true;

            // Any platform other than iOS and Android leaves the button hidden, because the field
            // keeps its default of false.
            switch (_deviceInfoService.Platform)
            {
                case DevicePlatform.iOS:
                    // Only a stored value of exactly 1 shows the job clock button on iOS.
                    IsJobClockButtonVisible = _userSettings.GetInt("enableJobClockReader", 0) == 1;
                    break;
                case DevicePlatform.Android:
                    IsJobClockButtonVisible = _dataService.JobClock.HasJobClockLE();
                    break;
            }
        }

        public override void InitialUpdate()
        {
            base.InitialUpdate();
        }

        public override void Bind()
        {
            base.Bind();

            _analyticsService.Show(AnalyticsService.Feature.SignIn);
        }

        #region Commands

        /// <summary>
        /// The whole value string is appended to _pin, but PinText always gets a single bullet. For
        /// example, taps "1", "2", "3" give _pin "123" and PinText "•••". Once _pin reaches 10
        /// characters, further taps are ignored.
        /// </summary>
        private void AddDigit(string value)
        {
            if (IsErrorVisible || _pin.Length >= 10)
            {
                return;
            }

            _pin += value;
            PinText += "•";
            IsHintVisible = false;
        }

        private void Clear()
        {
            if (!IsErrorVisible)
            {
                Reset();
            }
        }

        private void SignIn()
        {
            if (IsErrorVisible)
            {
                return;
            }

            // This counts bullets, which is the number of accepted AddDigit calls, not characters
            // of _pin. Three taps produce the snackbar and send nothing.
            if (PinText.Length < 4)
            {
                _navigationService.ShowSnackbar("PIN is at least 4 digits");
                return;
            }

            // The request carries this view model's Id so a reply can be matched back to this
            // screen. The PIN is not cleared here.
            _notificationService.Notify("command", new Dictionary<string, string>
            {
                { "action", "signIn" },
                { "viewModelId", Id.ToString() },
                { "pin", _pin }
            });
        }

        private void ShowError()
        {
            Reset();

            IsHintVisible = false;
            IsErrorVisible = true;

            // The timer fires once, after two seconds. ObserveOn moves the reset of the bound
            // flags onto the UI thread, and this ends the input lock. The subscription is handed
            // to O.
            O(Observable.Timer(TimeSpan.FromSeconds(2))
                        .ObserveOn(RxApp.MainThreadScheduler)
                        .Subscribe(x =>
                        {
                            IsErrorVisible = false;
                            IsHintVisible = true;
                        }));
        }

        private void ShowHelp()
        {
            _navigationService.Present(Id, Screen.Help, Extras.Empty);
        }

        private void ShowJobClock()
        {
            _navigationService.Present(Id, Screen.JobClock, Extras.Empty);
        }

        #endregion

        /// <summary>
        /// Leaves IsErrorVisible alone, which is why ShowError can call this first and then
        /// override the hint flag.
        /// </summary>
        private void Reset()
        {
            _pin = string.Empty;
            PinText = string.Empty;
            IsHintVisible = true;
        }
    }
}
