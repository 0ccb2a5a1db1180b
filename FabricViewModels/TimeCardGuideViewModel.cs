/*
 * Runs a short paged walkthrough of the time card screen. InitialUpdate shows the first page,
 * loads the localized texts and marks the guide as seen in the session's persistent cache. Each
 * ButtonTap moves _featurePage forward and shows exactly one page, and after the last page it
 * dismisses the screen. There are three pages, or four when either of two employee permission bits
 * is set. ShouldShowGuide is a static check that callers use before opening the guide: it requires
 * a separate permission bit and a seen flag that is not true.
 */
using Fabric.Services;
using ReactiveUI;

namespace Fabric.ViewModels
{
    public class TimeCardGuideViewModel : BaseViewModel
    {
        // Commands.
        public RelayCommand ButtonTapCommand { get; }

        // Properties.
        #region State

        private bool _isPage1Visible;
        public bool IsPage1Visible
        {
            get { return _isPage1Visible; }
            set
            {
                this.RaiseAndSetIfChanged(ref _isPage1Visible, value);
            }
        }

        private bool _isPage2Visible;
        public bool IsPage2Visible
        {
            get { return _isPage2Visible; }
            set
            {
                this.RaiseAndSetIfChanged(ref _isPage2Visible, value);
            }
        }

        private bool _isPage3Visible;
        public bool IsPage3Visible
        {
            get { return _isPage3Visible; }
            set
            {
                this.RaiseAndSetIfChanged(ref _isPage3Visible, value);
            }
        }

        private bool _isPage4Visible;
        public bool IsPage4Visible
        {
            get { return _isPage4Visible; }
            set
            {
                this.RaiseAndSetIfChanged(ref _isPage4Visible, value);
            }
        }

        #endregion

        #region Text

        private string _buttonText;
        public string ButtonText
        {
            get { return _buttonText; }
            set { this.RaiseAndSetIfChanged(ref _buttonText, value); }
        }

        private string _featureTitleText;
        public string FeatureTitleText
        {
            get { return _featureTitleText; }
            set { this.RaiseAndSetIfChanged(ref _featureTitleText, value); }
        }

        private string _page1Text;
        public string Page1Text
        {
            get { return _page1Text; }
            set { this.RaiseAndSetIfChanged(ref _page1Text, value); }
        }

        private string _page2Text;
        public string Page2Text
        {
            get { return _page2Text; }
            set { this.RaiseAndSetIfChanged(ref _page2Text, value); }
        }

        private string _page3Text;
        public string Page3Text
        {
            get { return _page3Text; }
            set { this.RaiseAndSetIfChanged(ref _page3Text, value); }
        }

        private string _page4Text;
        public string Page4Text
        {
            get { return _page4Text; }
            set { this.RaiseAndSetIfChanged(ref _page4Text, value); }
        }

        #endregion

        // Fields.
        private readonly ISessionService _sessionService;
        private readonly IUserSettings _userSettingsService;

        /// <summary>
        /// Starts at 0, which matches page 1 being shown in InitialUpdate. It is never reset, so it
        /// only counts upward for the life of this instance.
        /// </summary>
        private int _featurePage;

        public TimeCardGuideViewModel(ILocalizationService localizationService,
                                      ISessionService sessionService,
                                      IUserSettings userSettingsService)
            : base(localizationService, sessionService)
        {
            _sessionService = sessionService;
            _userSettingsService = userSettingsService;

            ButtonTapCommand = new RelayCommand(ButtonTap);
        }

        public override void InitialUpdate()
        {
            base.InitialUpdate();

            IsPage1Visible = true;
            ButtonText = L("Next");
            FeatureTitleText = L("Time Cards");
            Page1Text = L("Tap arrow to see punch details.");
            Page2Text = L("Use arrows to change the date range.");
            Page3Text = L("Tap to update time card information.");
            Page4Text = L("Select to see other employee time cards.");

            // The flag is written as soon as the guide opens, so it counts as seen even if it is
            // left before the last page.
            _sessionService.CurrentSession.PersistentCache.Put("TimeCardGuideViewModel.Guide1", true);
        }

        public override void Unbind()
        {
            base.Unbind();
        }

        #region Commands

        /// <summary>
        /// Permissions are read again on every tap. With three pages: tap 1 gives page 2, tap 2
        /// gives page 3 and "Got it!", and tap 3 dismisses. With four pages, "Got it!" shows on tap
        /// 3 with page 4, and tap 4 dismisses.
        /// </summary>
        private void ButtonTap()
        {
            var featurePages = 3;

            var permissionsBitmap = _userSettingsService.GetLong("employeePermissions", 0L);

            if ((permissionsBitmap & 64L) != 0 ||
                (permissionsBitmap & 256L) != 0)
            {
                featurePages = 4;
            }

            _featurePage++;
            // The return skips the visibility update, so the last page stays on screen while the
            // dismissal runs.
            if (_featurePage == featurePages)
            {
                Dismiss();
                return;
            }

            // Change the button text for the last page
            if (_featurePage == featurePages - 1)
            {
                ButtonText = L("Got it!");
            }

            IsPage1Visible = _featurePage == 0;
            IsPage2Visible = _featurePage == 1;
            IsPage3Visible = _featurePage == 2;
            IsPage4Visible = _featurePage == 3;
        }

        #endregion

        public static bool ShouldShowGuide(IUserSettings userSettings, ISessionService sessionService)
        {
            // If guide has been shown already, return false
            if ((userSettings.GetLong("employeePermissions", 0L) & 33554432L) != 0)
            {
                // Only a cached value of true suppresses the guide, so a flag that was never
                // written means the guide is shown.
                if (!(sessionService.CurrentSession.PersistentCache.GetBool("TimeCardGuideViewModel.Guide1") == true))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
