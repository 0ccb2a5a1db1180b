/*
 * Moves a JobClock through a four-step wizard that shares one piece of state, _serial. ShowStep
 * makes exactly one of the four panels visible and fills that step's message. The step commands
 * call it to move forward and back. IdentifyNextCommand can only run while _serial is set.
 * ScreenDismissed sets or clears _serial from the Identifying screen's result and then re-queries
 * that command. Assign and Confirm send "assign" and "move" notifications through SendCommand.
 * Done dismisses this screen with result "ok" and the serial.
 */
using System.Collections.Generic;
using Fabric.BluetoothLE.Core.Contracts;
using Fabric.JobClock.Connecting;
using Fabric.Services;
using ReactiveUI;

namespace Fabric.ViewModels
{
    /// <summary>
    /// Moves a JobClock to another location in four steps: identify it (through the Identifying
    /// screen), assign it (the host app is sent the "assign" command), verify the date and time it
    /// was set to, and confirm (the host app is sent the "move" command and sets ConfirmMessage).
    /// </summary>
    public class MoveViewModel : BaseViewModel
    {
        /// <summary>
        /// Steps are compared only by equality in ShowStep, so their order here does not drive
        /// navigation; the commands wired in the constructor do.
        /// </summary>
        enum Step
        {
            Identify,
            Assign,
            Verify,
            Confirm
        }

        #region ICommands

        public RelayCommand IdentifyCommand { get; private set; }
        public RelayCommand IdentifyCancelCommand { get; private set; }
        public RelayCommand IdentifyNextCommand { get; private set; }
        public RelayCommand AssignCommand { get; private set; }
        public RelayCommand AssignBackCommand { get; private set; }
        public RelayCommand AssignNextCommand { get; private set; }
        public RelayCommand VerifyBackCommand { get; private set; }
        public RelayCommand VerifyNextCommand { get; private set; }
        public RelayCommand ConfirmDoneCommand { get; private set; }

        #endregion

        #region Constructors

        public MoveViewModel(IAnalyticsService analyticsService, IBluetoothLE bluetoothLE, IDateTimeService dateTimeService, ILocalizationService localizationService, INotificationService notificationService, IPermissionService permissionService, ISessionService sessionService) : base(localizationService, sessionService)
        {
            _analyticsService = analyticsService;
            _dateTimeService = dateTimeService;
            _notificationService = notificationService;
            _permissionService = permissionService;

            _connector = new Connector(bluetoothLE);

            IdentifyCommand = new RelayCommand(Identify);
            IdentifyCancelCommand = new RelayCommand(Dismiss);
            // The canExecute lambda reads _serial each time it is queried. Next stays disabled
            // until an "ok" identification sets the serial.
            IdentifyNextCommand = new RelayCommand(() => ShowStep(Step.Assign), () => _serial != null);
            AssignCommand = new RelayCommand(Assign);
            // Going back to Identify keeps _serial, so Next stays enabled without identifying
            // again.
            AssignBackCommand = new RelayCommand(() => ShowStep(Step.Identify));
            AssignNextCommand = new RelayCommand(() => ShowStep(Step.Verify));
            VerifyBackCommand = new RelayCommand(() => ShowStep(Step.Assign));
            // Verify's Next goes through Confirm rather than ShowStep alone, because it must also
            // send the "move" command.
            VerifyNextCommand = new RelayCommand(Confirm);
            ConfirmDoneCommand = new RelayCommand(Done);

            Title = L("Move");
            StepOneText = L("1. Identify");
            StepTwoText = L("2. Assign");
            StepThreeText = L("3. Verify");
            StepFourText = L("4. Confirm");
            IdentifyButtonText = L("Identify");
            IdentifyCancelButtonText = L("Cancel");
            IdentifyNextButtonText = L("Next");
            AssignButtonText = L("Assign");
            AssignBackButtonText = L("Back");
            AssignNextButtonText = L("Next");
            VerifyBackButtonText = L("Back");
            VerifyNextButtonText = L("Next");
            ConfirmDoneButtonText = L("Done");

            // Shows the Identify panel from construction, so exactly one panel is visible before
            // Bind runs.
            ShowStep(Step.Identify);
        }

        #endregion

        #region Bindings

        /// <summary>
        /// These texts are set once in the constructor and raise no change notification, so they
        /// must be assigned before the view reads them.
        /// </summary>
        public string IdentifyButtonText { get; private set; }
        public string IdentifyCancelButtonText { get; private set; }
        public string IdentifyNextButtonText { get; private set; }
        public string AssignButtonText { get; private set; }
        public string AssignBackButtonText { get; private set; }
        public string AssignNextButtonText { get; private set; }
        public string VerifyBackButtonText { get; private set; }
        public string VerifyNextButtonText { get; private set; }
        public string ConfirmDoneButtonText { get; private set; }
        public string StepOneText { get; private set; }
        public string StepTwoText { get; private set; }
        public string StepThreeText { get; private set; }
        public string StepFourText { get; private set; }

        bool _isIdentifyVisible;
        public bool IsIdentifyVisible
        {
            get { return _isIdentifyVisible; }
            set { this.RaiseAndSetIfChanged(ref _isIdentifyVisible, value); }
        }

        bool _isAssignVisible;
        public bool IsAssignVisible
        {
            get { return _isAssignVisible; }
            set { this.RaiseAndSetIfChanged(ref _isAssignVisible, value); }
        }

        bool _isVerifyVisible;
        public bool IsVerifyVisible
        {
            get { return _isVerifyVisible; }
            set { this.RaiseAndSetIfChanged(ref _isVerifyVisible, value); }
        }

        bool _isConfirmVisible;
        public bool IsConfirmVisible
        {
            get { return _isConfirmVisible; }
            set { this.RaiseAndSetIfChanged(ref _isConfirmVisible, value); }
        }

        string _identifyMessage;
        public string IdentifyMessage
        {
            get { return _identifyMessage; }
            set { this.RaiseAndSetIfChanged(ref _identifyMessage, value); }
        }

        string _identifyBatteryMessage;
        public string IdentifyBatteryMessage
        {
            get { return _identifyBatteryMessage; }
            set { this.RaiseAndSetIfChanged(ref _identifyBatteryMessage, value); }
        }

        string _assignMessage;
        public string AssignMessage
        {
            get { return _assignMessage; }
            set { this.RaiseAndSetIfChanged(ref _assignMessage, value); }
        }

        string _verifyDate;
        public string VerifyDate
        {
            get { return _verifyDate; }
            set { this.RaiseAndSetIfChanged(ref _verifyDate, value); }
        }

        string _verifyTime;
        public string VerifyTime
        {
            get { return _verifyTime; }
            set { this.RaiseAndSetIfChanged(ref _verifyTime, value); }
        }

        string _verifyMessage;
        public string VerifyMessage
        {
            get { return _verifyMessage; }
            set { this.RaiseAndSetIfChanged(ref _verifyMessage, value); }
        }

        /// <summary>
        /// Set by the host app once it has moved the JobClock.
        /// </summary>
        string _confirmMessage;
        public string ConfirmMessage
        {
            get { return _confirmMessage; }
            set { this.RaiseAndSetIfChanged(ref _confirmMessage, value); }
        }

        #endregion

        #region Fields, et al

        readonly IAnalyticsService _analyticsService;
        readonly IConnector _connector;
        readonly IDateTimeService _dateTimeService;
        readonly INotificationService _notificationService;
        readonly IPermissionService _permissionService;

        /// <summary>
        /// The serial of the identified JobClock; the later steps need one.
        /// </summary>
        string _serial;

        #endregion

        #region IUI

        public override void Bind()
        {
            base.Bind();
            _analyticsService.Show(AnalyticsService.Feature.Move);
        }

        public override void ScreenDismissed(Screen screen, string extras)
        {
            base.ScreenDismissed(screen, extras);

            if (screen == Screen.Identifying)
            {
                var result = new Extras(extras);
                IdentifyMessage = IdentifyingResult.Message(result, _localizationService);
                IdentifyBatteryMessage = IdentifyingResult.BatteryMessage(result, _localizationService);
                // Any result other than "ok" clears the serial. For example, an "ok" followed by a
                // "notFound" retry leaves _serial null and disables Next again.
                _serial = result.GetString("result") == "ok" ? result.GetString(IdentifyingViewModel.OutputSerialKey) : null;
                // The command does not re-query _serial on its own, so bound buttons would keep a
                // stale enabled state without this call.
                IdentifyNextCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region Commands

        void Identify()
        {
            _analyticsService.Tap(AnalyticsService.Feature.Move, AnalyticsService.Property.IdentifyButton);

            // Uses the same checks and order as IdentifyViewModel; a failure only sets
            // IdentifyMessage and leaves _serial untouched.
            var problem = IdentifyingResult.CheckBluetooth(_connector, _permissionService, _localizationService);
            if (problem != null)
            {
                IdentifyMessage = problem;
                return;
            }

            _navigationService.Present(Id, Screen.Identifying, Extras.Empty);
        }

        void Assign()
        {
            _analyticsService.Tap(AnalyticsService.Feature.Move, AnalyticsService.Property.AssignButton);
            // Assigning does not move to the next step; the user still taps Next, which the
            // command allows even if the host has not answered.
            SendCommand("assign");
        }

        void Confirm()
        {
            // The Confirm panel and its "Moving JobClock" text are shown before the "move" command
            // is sent, so the host app's later ConfirmMessage replaces that text.
            ShowStep(Step.Confirm);
            SendCommand("move");
            _analyticsService.Complete(AnalyticsService.Feature.Move, AnalyticsService.Property.Move);
        }

        void Done()
        {
            // Returns result "ok" with the serial under the same key the Identifying screen uses,
            // and dismisses this view model's own Screen.
            var extras = Extras.Create("result", "ok");
            extras.Put(IdentifyingViewModel.OutputSerialKey, _serial);
            _navigationService.Dismiss(Id, Screen, extras);
        }

        #endregion

        #region Utils

        void ShowStep(Step step)
        {
            // Each flag compares against the same step, so exactly one of the four is true after
            // every call.
            IsIdentifyVisible = step == Step.Identify;
            IsAssignVisible = step == Step.Assign;
            IsVerifyVisible = step == Step.Verify;
            IsConfirmVisible = step == Step.Confirm;

            if (step == Step.Assign)
            {
                // Rebuilt each time the step is shown, so it names the serial current at that
                // moment.
                AssignMessage = L("Assign JobClock {0} to its new location", _serial);
            }
            else if (step == Step.Verify)
            {
                // The JobClock's clock was set while identifying it, so it should show this date
                // and time.
                var culture = _localizationService.GetCultureForUser();
                // Read once when the Verify step is shown and not refreshed afterwards. Going Back
                // and Next again shows the time anew. "D" is the culture's long date and "t" its
                // short time.
                var now = _dateTimeService.Now;
                VerifyDate = now.ToString("D", culture);
                VerifyTime = now.ToString("t", culture);
                VerifyMessage = L("Check that JobClock {0} shows this date and time", _serial);
            }
            else if (step == Step.Confirm)
            {
                // Set on entering Confirm; the host app can then overwrite it.
                ConfirmMessage = L("Moving JobClock {0}", _serial);
            }
        }

        void SendCommand(string action)
        {
            // Every command carries the action, this view model's Id and the current serial. The
            // Id is sent as its string form.
            _notificationService.Notify("command", new Dictionary<string, string>
            {
                { "action", action },
                { "viewModelId", Id.ToString() },
                { IdentifyingViewModel.OutputSerialKey, _serial }
            });
        }

        #endregion
    }
}
