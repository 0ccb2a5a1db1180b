/*
 * Asks the user to accept an updated privacy policy. InitialUpdate reads the policy version and
 * link from the navigation extras. View opens the link in the browser when it parsed as an
 * absolute URI. Accept starts AcceptAsync, which sends the acceptance to the server, records the
 * version in the session's persistent cache, and always dismisses the screen. The static
 * ShouldShowPrivacyPolicy compares the current version with the later of the locally and remotely
 * accepted versions.
 */
using System;
using System.Threading.Tasks;
using Fabric.Services;
using ReactiveUI;
using Splat;

namespace Fabric.ViewModels
{
    public class PrivacyPolicyViewModel : BaseViewModel
    {
        /// <summary>
        /// Used both as the navigation-extras key for the version and as the persistent-cache key
        /// for the accepted version.
        /// </summary>
        public const string VersionKey = "PrivacyPolicyViewModel.VersionKey";
        public const string UriKey = "PrivacyPolicyViewModel.UriKey";

        private string _currentVersion;
        private Uri _uri;

        private string _titleText;
        public string TitleText { get => _titleText; set => this.RaiseAndSetIfChanged(ref _titleText, value); }

        private string _messageText;
        public string MessageText { get => _messageText; set => this.RaiseAndSetIfChanged(ref _messageText, value); }

        public RelayCommand ViewCommand { get; }

        private string _viewButtonText;
        public string ViewButtonText { get => _viewButtonText; set => this.RaiseAndSetIfChanged(ref _viewButtonText, value); }

        public RelayCommand AcceptCommand { get; }
        private string _acceptButtonText;
        public string AcceptButtonText { get => _acceptButtonText; set => this.RaiseAndSetIfChanged(ref _acceptButtonText, value); }

        private bool _isLoading;
        public bool IsLoading { get => _isLoading; set => this.RaiseAndSetIfChanged(ref _isLoading, value); }

        private readonly IAppLauncherService _appLauncherService;
        private readonly IAsyncUpdate _asyncUpdate;
        private readonly IDataService _dataService;
        private readonly ISessionService _sessionService;

        public PrivacyPolicyViewModel(IAppLauncherService appLauncherService, IAsyncUpdate asyncUpdate, IDataService dataService, ILocalizationService localizationService, ISessionService sessionService)
            : base(localizationService, sessionService)
        {
            _appLauncherService = appLauncherService;
            _asyncUpdate = asyncUpdate;
            _dataService = dataService;
            _sessionService = sessionService;

            ViewCommand = new RelayCommand(View);
            AcceptCommand = new RelayCommand(Accept);

            _titleText = _localizationService.Localize("We've updated our privacy policy");
            _messageText = _localizationService.Localize("Protecting your privacy is important to MitaTo. We strive to keep your personal information confidential. Please take a moment to read the MitaTo Privacy Policy to learn how we collect, use, disclose, and protect your personal information.\n\nBy accessing the MitaTo sites on any computer, mobile phone, tablet, or other device, making a purchase from MitaTo, or otherwise interacting with MitaTo, you agree to the terms of this Privacy Policy.");
            _viewButtonText = _localizationService.Localize("View");
            _acceptButtonText = _localizationService.Localize("Accept");
        }

        public override void InitialUpdate()
        {
            base.InitialUpdate();

            _currentVersion = _extras.GetString(VersionKey);
            // TryCreate leaves _uri null when the extra is missing, relative or malformed, and
            // View then does nothing.
            Uri.TryCreate(_extras.GetString(UriKey) ?? string.Empty, UriKind.Absolute, out _uri);
        }

        public override void Unbind()
        {
            base.Unbind();
        }

        private void View()
        {
            if (_uri != null)
            {
                _appLauncherService.LaunchWebBrowser(_uri);
            }
        }

        private void Accept()
        {
            // Returns without starting another request while IsLoading is set; AcceptAsync sets it
            // before calling the server.
            if (IsLoading)
            {
                return;
            }

            _asyncUpdate.Update(AcceptAsync);
        }

        private async Task AcceptAsync()
        {
            IsLoading = true;

            try
            {
                LogHost.Default.Info("PPVM: before calling the api: " + _currentVersion);
                await _dataService.User.AcceptPrivacyPolicy(_currentVersion);
                LogHost.Default.Info("PPVM: after calling AcceptPrivacyPolicy :: _currentVersion " + _currentVersion);

                // The version is cached only after the server call returns without throwing; on
                // failure the user sees a snackbar and nothing is cached.
                _sessionService.CurrentSession.PersistentCache.Put(VersionKey, _currentVersion);
                LogHost.Default.Info("PPVM: after calling PersistentCache: PrivacyPolicyViewModel.VersionKey");
            } 
            catch (Exception ex)
            {
                LogHost.Default.Error(ex, "PPVM:" + ex.Message);
                _navigationService.ShowSnackbar(_localizationService.Localize("There was a problem, try again."));
            }
            finally
            {
                LogHost.Default.Info("PPVM: Dissmissing");
                // Runs on both success and failure, so the screen always closes after one attempt.
                Dismiss();
            }

        }

        public static bool ShouldShowPrivacyPolicy(ISessionService sessionService, IConnectivityService connectivityService, string currentVersion, string remoteAcceptedVersion)
        {
            // A missing cached version counts as an empty string.
            var localAcceptedVersion = sessionService.CurrentSession.PersistentCache.GetString(VersionKey) ?? string.Empty;

            remoteAcceptedVersion = remoteAcceptedVersion ?? string.Empty;

            // Takes the ordinally greater of the two accepted versions. For example, local "2" and
            // remote "1" give "2".
            var latestAcceptedVersion = string.Compare(localAcceptedVersion, remoteAcceptedVersion, StringComparison.Ordinal) > 0
                ? localAcceptedVersion
                : remoteAcceptedVersion;

            // Shows the policy only when online and when currentVersion sorts ordinally after the
            // latest accepted one. Equal versions give false. A null currentVersion also gives
            // false, since null compares lower than any string.
            return connectivityService.HasConnectivity && string.Compare(currentVersion, latestAcceptedVersion, StringComparison.Ordinal) > 0;
        }
    }
}
