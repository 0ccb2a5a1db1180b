/*
 * Offers two setup actions on a welcome screen. When the device is online, each action sends a
 * "command" notification carrying an action name and this view model's Id. When the device is
 * offline, NetworkAvailable shows a snackbar and nothing is sent. The lifecycle overrides only
 * call the base class.
 */
using Fabric.Services;
using System.Collections.Generic;

namespace Fabric.ViewModels
{
    public class WelcomeViewModel : BaseViewModel
    {
        private readonly IConnectivityService _connectivityService;
        private readonly INotificationService _notificationService;

        public RelayCommand SetupConnectCommand { get; private set; }
        public RelayCommand SetupDesktopCommand { get; private set; }

        public WelcomeViewModel(IConnectivityService connectivityService, ILocalizationService localizationService, INotificationService notificationService, ISessionService sessionService) : base(localizationService, sessionService)
        {
            _connectivityService = connectivityService;
            _notificationService = notificationService;

            SetupConnectCommand = new RelayCommand(SetupConnect);
            SetupDesktopCommand = new RelayCommand(SetupDesktop);
        }

        /// <summary>
        /// This override and the three after it only forward to the base class and add no
        /// behaviour.
        /// </summary>
        public override void InitialUpdate()
        {
            base.InitialUpdate();
        }

        public override void Bind()
        {
            base.Bind();
        }

        public override void Unbind()
        {
            base.Unbind();
        }

        public override void ScreenDismissed(Screen screen, string extras)
        {
            base.ScreenDismissed(screen, extras);
        }

        private void SetupConnect()
        {
            // The Id is sent as a string so the payload stays a string-to-string map.
            if (NetworkAvailable())
                _notificationService.Notify("command", new Dictionary<string, string>
                {
                    { "action", "COMMAND_SETUP_CONNECT" },
                    { "viewModelId", Id.ToString() }
                });
        }

        private void SetupDesktop()
        {
            // Same as SetupConnect except for the action name.
            if (NetworkAvailable())
                _notificationService.Notify("command", new Dictionary<string, string>
                {
                    { "action", "COMMAND_SETUP_DESKTOP" },
                    { "viewModelId", Id.ToString() }
                });
        }

        /// <summary>
        /// Shows the snackbar as a side effect before returning false, so callers need only test
        /// the result.
        /// </summary>
        private bool NetworkAvailable()
        {
            if (!_connectivityService.HasConnectivity)
            {
                _navigationService.ShowSnackbar("MitaTo Mobile requires an internet connection. Establish a connection and try again.");
                return false;
            }

            return true;
        }
    }
}
