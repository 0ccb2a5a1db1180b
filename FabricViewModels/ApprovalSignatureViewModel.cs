/*
 * Collects a drawn signature and submits it as an approval for the selected pay period. The
 * constructor reads user settings to decide whether a message is shown and which language's text
 * to use, and InitialUpdate reads the pay period from extras. SubmitCommand runs Submit, which
 * stops unless HasSigningStarted is set, then encodes the bitmap as base64 PNG and passes it to
 * ChangeApproval. ChangeApproval sends the approval tagged with the device platform. On success it
 * dismisses the screen with the first result's flags in extras; on failure it shows a snackbar for
 * service errors and marks the busy operation as failed.
 */
using System;
using System.IO;
using System.Linq;
using Fabric.Extensions;
using Fabric.Services;
using Fabric.Services.Interfaces;
using ReactiveUI;
using Splat;

namespace Fabric.ViewModels
{
    public class ApprovalSignatureViewModel : BaseViewModel
    {
        public RelayCommand<IBitmap> SubmitCommand { get; private set; }

        string _waterMarkText;
        public string SignatureWaterMarkText
        {
            get { return _waterMarkText; }
            set { this.RaiseAndSetIfChanged(ref _waterMarkText, value); }
        }

        string _message;
        public string Message
        {
            get { return _message; }
            set { this.RaiseAndSetIfChanged(ref _message, value); }
        }

        bool _hasMessage;
        public bool HasMessage
        {
            get { return _hasMessage; }
            set { this.RaiseAndSetIfChanged(ref _hasMessage, value); }
        }

        bool _hasSigningStarted;
        /// <summary>
        /// Never set in this class; Submit rejects the submission while it is false.
        /// </summary>
        public bool HasSigningStarted
        {
            get { return _hasSigningStarted; }
            set { this.RaiseAndSetIfChanged(ref _hasSigningStarted, value); }
        }

        string _submitButtonText;
        public string SubmitButtonText
        {
            get { return _submitButtonText; }
            set { this.RaiseAndSetIfChanged(ref _submitButtonText, value); }
        }

        /// <summary>
        /// Keeps the enum's default value when no selectedPayPeriod extra was passed.
        /// </summary>
        private ApprovalPayPeriod _selectedPayPeriod;

        private readonly IAnalyticsService _analyticsService;
        private readonly IConnectivityService _connectivityService;
        private readonly IDataService _dataService;
        private readonly IDeviceInfoService _deviceInfoService;
        private readonly IUserSettings _userSettings;

        public ApprovalSignatureViewModel(IAnalyticsService analyticsService,
            ILocalizationService localizationService,
            ISessionService sessionService,
            IDeviceInfoService deviceInfoService,
            IConnectivityService connectivityService,
            IDataService dataService,
            IUserSettings userSettings)
            : base(localizationService, sessionService)
        {
            _analyticsService = analyticsService;
            _connectivityService = connectivityService;
            _dataService = dataService;
            _deviceInfoService = deviceInfoService;
            _userSettings = userSettings;

            SubmitCommand = new RelayCommand<IBitmap>(Submit);

            Title = L("Approvals");
            SubmitButtonText = L("Submit").ToUpper();

            SignatureWaterMarkText = L("Sign here").ToUpper();

            var signatureType = _userSettings.GetString("approvalSignature", null);
            // Any other setting, including a missing one, leaves HasMessage false and Message
            // unset.
            HasMessage = signatureType == "message" || signatureType == "both";
            if (HasMessage)
            {
                var message = _userSettings.GetString("approvalMessageEn", null);
                // 0 is used when no language is stored, and that value matches neither branch
                // below unless it equals one of the two constants.
                var lang = _userSettings.GetInt("employeeLanguage", 0);
                var spanish = _userSettings.GetString("approvalMessageEs", null);
                var french = _userSettings.GetString("approvalMessageFr", null);

                // Spanish and French are each picked only when that text is non-blank; otherwise
                // the English text stays, even if it is null.
                if (lang == (int)LocalizationConstants.Language.SPANISH && !string.IsNullOrWhiteSpace(spanish))
                {
                    message = spanish;
                }
                else if (lang == (int)LocalizationConstants.Language.FRENCH && !string.IsNullOrWhiteSpace(french))
                {
                    message = french;
                }

                Message = message;
            }
        }

        public override void InitialUpdate()
        {
            base.InitialUpdate();

            if (_extras.HasExtra("selectedPayPeriod"))
            {
                var x = _extras.GetString("selectedPayPeriod");
                // The extra holds the enum member's name; Enum.Parse throws if it is not a valid
                // ApprovalPayPeriod name.
                var y = (ApprovalPayPeriod)Enum.Parse(typeof(ApprovalPayPeriod), x);
                _selectedPayPeriod = y;
            }
        }

        public override void Bind()
        {
            base.Bind();
            _analyticsService.Show(AnalyticsService.Feature.ApprovalSignature);
        }

        public override void Unbind()
        {
            base.Unbind();
        }

        public override void ScreenDismissed(Screen screen, string extras)
        {
            base.ScreenDismissed(screen, extras);
        }

        private void Submit(IBitmap bitmap)
        {
            if (!HasSigningStarted)
            {
                _navigationService.ShowSnackbar(L("Signature is required."));
                return;
            }
            _analyticsService.Tap(AnalyticsService.Feature.ApprovalSignature, AnalyticsService.Property.SubmitButton);

            using (var stream = new MemoryStream())
            {
                // Blocks on the asynchronous save so the stream is filled before it is read; 1 is
                // passed as the quality argument.
                bitmap.Save(CompressedBitmapFormat.Png, 1, stream).Wait();
                var signature = Convert.ToBase64String(stream.ToArray());
                ChangeApproval(signature);
            }
        }

        private void ChangeApproval(string signature)
        {
            IsBusyVisible = true;

            // Guid.Empty is used, and still sent, when no employee guid is stored.
            var employeeGuid = _userSettings.GetGuid("employeeGuid", Guid.Empty);
            // Any platform other than iOS is reported as Android.
            var source = _deviceInfoService.Platform == DevicePlatform.iOS ? "iPhone" : "Android";
            // The true argument always requests approval, and the content type matches the PNG
            // encoding done in Submit.
            O(_dataService.Approval.ChangeApproval(employeeGuid, _selectedPayPeriod, true, source, signature, "image/png").Execute(result =>
            {
                // First throws if the result is empty, which sends control to the error callback
                // only if Execute routes it there.
                var changeApproval = result.First();
                var newExtras = new Extras();
                // The returned approval flags are handed back through Dismiss under these two
                // keys.
                newExtras.Put("CanChangeApproval", changeApproval.CanChangeApproval);
                newExtras.Put("IsApproved", changeApproval.IsApproved);
                _navigationService.Dismiss(Id, Screen, newExtras);
            }, e =>
            {
                if (e is ServiceException)
                {
                    var message = _connectivityService.HasConnectivity ? L("Unable to approve") : L("Internet not available.");
                    _navigationService.ShowSnackbar(message);
                }

                // Only the error path sets HasBusyOperationFailed; both paths clear IsBusyVisible.
                HasBusyOperationFailed = true;
                IsBusyVisible = false;
            }, () =>
            {
                IsBusyVisible = false;
            }));
        }
    }
}
