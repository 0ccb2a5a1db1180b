/*
 * Lets the user pick which cloud API environment and identity server the app uses, and saves that
 * choice in user settings. CloudSettingsOptions is a fixed table of CloudSettingsOption rows. Each
 * row sits at the list position equal to its id: ids 0 to 19 are API environments and 20 to 25 are
 * identity servers. The view model's constructor reads the saved ids. Bind subscribes to the index
 * and URL properties, fills the URLs from the table or from saved custom values, and writes
 * changes back to settings, mostly after an 800 ms pause. Unbind ends the throttled subscriptions.
 */
using Fabric.Services;
using ReactiveUI;
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Fabric.ViewModels
{
    /// <summary>
    /// One row of the environment table, looked up by its Id through CloudSettingsOptions.Get.
    /// </summary>
    public class CloudSettingsOption
    {
        public string Name { get; private set; }
        public int Id { get; private set; }
        public string ConnectApiUrl { get; private set; }
        public string CloudServiceUrl { get; private set; }
        public string IdentityServer { get; set; }

        public CloudSettingsOption(string name, int id, string apiUrl, string serviceUrl, string identityServer)
        {
            Name = name;
            Id = id;
            ConnectApiUrl = apiUrl;
            CloudServiceUrl = serviceUrl;
            IdentityServer = identityServer;
        }
    }

    /// <summary>
    /// Static environment table. Get indexes ApiData by list position, so it returns the right row
    /// only because the static constructor adds the entries in id order, 0 through 25.
    /// </summary>
    public static class CloudSettingsOptions
    {
        public const int Production = 0;
        public const int Staging = 1;
        public const int QA1 = 2;
        public const int QA2 = 3;
        public const int QA3 = 4;
        public const int QA4 = 5;
        public const int QA5 = 6;
        public const int QA6 = 7;
        public const int QA7 = 8;
        public const int QA8 = 9;
        public const int QA9 = 10;
        public const int QA10 = 11;
        public const int QA11 = 12;
        public const int QA12 = 13;
        public const int QA13 = 14;
        public const int QA14 = 15;
        public const int QA15 = 16;
        public const int QA16 = 17;
        public const int QA17 = 18;
        /// <summary>
        /// Other (19) is the custom API entry; its URLs come from user settings rather than from
        /// this table.
        /// </summary>
        public const int Other = 19;

        //IdentityServer code for the environment
        public const int IdentityProd = 20;
        public const int IdentityStaging = 21;
        public const int IdentityQA1 = 22;
        public const int IdentityQA2 = 23;
        public const int IdentityQA3 = 24;
        /// <summary>
        /// IdentityOther (25) is the custom identity entry; the view model reads its URL from the
        /// identityServerCustomUrl setting.
        /// </summary>
        public const int IdentityOther = 25;

        /// <summary>
        /// Filled by the static constructor; each entry's list position must equal its Id for Get
        /// to find it.
        /// </summary>
        public static List<CloudSettingsOption> ApiData = new List<CloudSettingsOption>();

        /// <summary>
        /// Adds all 26 entries in id order: 20 API rows, then 6 identity rows, so IdentityProd (20)
        /// lands at position 20. The two custom rows carry empty URLs because the view model uses
        /// saved custom values in their place.
        /// </summary>
        static CloudSettingsOptions()
        {
            Put("PROD", Production, "api.prod.example", "services.prod.example", "PROD ID");
            Put("STAGE", Staging, "api.staging.example", "services.staging.example", "STAGE ID");
            Put("QA1", QA1, "api.qa.example", "services.qa.example", "QA1 ID");
            Put("QA2", QA2, "api.qa2.example", "services.test.example", "QA2 ID");
            Put("QA3", QA3, "api.qa3.example", "services.test.example", "QA3 ID");
            Put("QA4", QA4, "api.qa4.example", "services.test.example", "QA4 ID");
            Put("QA5", QA5, "api.qa5.example", "services.test.example", "QA5 ID");
            Put("QA6", QA6, "api.qa6.example", "services.test.example", "QA6 ID");
            Put("QA7", QA7, "api.qa7.example", "services.test.example", "QA7 ID");
            Put("QA8", QA8, "api.qa8.example", "services.test.example", "QA8 ID");
            Put("QA9", QA9, "api.qa9.example", "services.test.example", "QA9 ID");
            Put("QA10", QA10, "api.qa10.example", "services.test.example", "QA10 ID");
            Put("QA11", QA11, "api.qa11.example", "services.qa11.example", "QA11 ID");
            Put("QA12", QA12, "api.qa12.example", "services.test.example", "QA12 ID");
            Put("QA13", QA13, "api.qa13.example", "services.test.example", "QA13 ID");
            Put("QA14", QA14, "api.qa14.example", "services.test.example", "QA14 ID");
            Put("QA15", QA15, "api.qa15.example", "services.test.example", "QA15 ID");
            Put("QA16", QA16, "api.qa16.example", "services.test.example", "QA16 ID");
            Put("QA17", QA17, "api.qa17.example", "services.test.example", "QA17 ID");
            Put("CUSTOM", Other, string.Empty, string.Empty, string.Empty);

            Put("IdentityProd", IdentityProd, string.Empty, string.Empty, "login.prod.example");
            Put("IdentityStaging", IdentityStaging, string.Empty, string.Empty, "login.staging.example");
            Put("IdentityQA1", IdentityQA1, string.Empty, string.Empty, "login.qa01.example");
            Put("IdentityQA2", IdentityQA2, string.Empty, string.Empty, "login.qa02.example");
            Put("IdentityQA3", IdentityQA3, string.Empty, string.Empty, "login.qa03.example");
            Put("IdentityOther", IdentityOther, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException for any index outside 0 to ApiData.Count - 1.
        /// </summary>
        public static CloudSettingsOption Get(int index)
        {
            return ApiData[index];
        }

        /// <summary>
        /// Appends to the list, so the order of the calls decides each entry's position.
        /// </summary>
        public static void Put(string name, int id, string apiUrl, string serviceUrl, string identityUrl)
        {
            ApiData.Add(new CloudSettingsOption(name, id, apiUrl, serviceUrl, identityUrl));
        }
    }

    /// <summary>
    /// The two index properties drive the screen. The subscriptions made in Bind turn each index
    /// change into URL values, editability flags and saved settings.
    /// </summary>
    public class CloudSettingsViewModel : BaseViewModel
    {
        private string _cloudServiceCompanyId;
        public string CloudServiceCompanyId { get => _cloudServiceCompanyId; set => this.RaiseAndSetIfChanged(ref _cloudServiceCompanyId, value); }

        private string _connectApiUrl;
        public string ConnectApiUrl { get => _connectApiUrl; set => this.RaiseAndSetIfChanged(ref _connectApiUrl, value); }

        private string _cloudServiceUrl;
        public string CloudServiceUrl { get => _cloudServiceUrl; set => this.RaiseAndSetIfChanged(ref _cloudServiceUrl, value); }

        private int _selectedApiIndex;
        public int SelectedApiIndex { get => _selectedApiIndex; set => this.RaiseAndSetIfChanged(ref _selectedApiIndex, value); }

        private bool _isApiTextEditable;
        public bool IsApiTextEditable { get => _isApiTextEditable; set => this.RaiseAndSetIfChanged(ref _isApiTextEditable, value); }

        private string _identityServiceUrl;
        public string IdentityServiceUrl { get => _identityServiceUrl; set => this.RaiseAndSetIfChanged(ref _identityServiceUrl, value); }

        private int _identityServerSelectedIndex;
        public int IdentityServerSelectedIndex { get => _identityServerSelectedIndex; set => this.RaiseAndSetIfChanged(ref _identityServerSelectedIndex, value); }

        private bool _isIdentityTextEditable;
        public bool IsIdentityTextEditable { get => _isIdentityTextEditable; set => this.RaiseAndSetIfChanged(ref _isIdentityTextEditable, value); }

        public RelayCommand<int> IndexChangedCommand { get; set; }
        public RelayCommand<int> IdentityServerEnvIndexChangedCommand { get; set; }

        /// <summary>
        /// Quiet period in milliseconds used by every throttled subscription in Bind.
        /// </summary>
        public static double ValueChangeWaitTimeMs { get { return 800; } }
        
        private readonly IAnalyticsService _analyticsService;
        private readonly ISessionService _sessionService;
        private readonly IUserSettings _userSettings;
        /// <summary>
        /// Signalled by Unbind. Each throttled stream applies TakeUntil to it, so each one
        /// completes at that point.
        /// </summary>
        private readonly Subject<Unit> _unbinding = new Subject<Unit>();

        public CloudSettingsViewModel(IAnalyticsService analyticsService, ILocalizationService localizationService, ISessionService sessionService, IUserSettings userSettings)
            : base(localizationService, sessionService)
        {
            _analyticsService = analyticsService;
            _sessionService = sessionService;
            _userSettings = userSettings;

            Title = "Cloud Settings";
            IndexChangedCommand = new RelayCommand<int>(IndexChanged);
            IdentityServerEnvIndexChangedCommand = new RelayCommand<int>(IdentityServerIndexChanged);

            // The backing fields are set directly so no change notification fires before Bind
            // subscribes. Bind's first WhenAnyValue emission then fills the URLs from the loaded
            // indexes.
            _connectApiUrl = string.Empty;
            _cloudServiceUrl = string.Empty;
            _identityServiceUrl = string.Empty;

            // When the settings hold no saved ids, these fall back to Production (0) and
            // IdentityProd (20).
            _selectedApiIndex = _userSettings.GetInt("environmentId", CloudSettingsOptions.Production);
            _identityServerSelectedIndex = _userSettings.GetInt("identityServerId", CloudSettingsOptions.IdentityProd);

            Guid cloudServiceCompanyGuid = _userSettings.GetGuid("cloudServiceCompanyGuid", Guid.Empty);
            // Shows placeholder text when the stored company GUID is Guid.Empty, including when
            // none has been saved.
            _cloudServiceCompanyId = cloudServiceCompanyGuid == Guid.Empty ? "not available" : cloudServiceCompanyGuid.ToString();
        }

        public override void Bind()
        {
            base.Bind();
            _analyticsService.Show(AnalyticsService.Feature.CloudSettings);

            // connect api selector
            O(this.WhenAnyValue(p => p.SelectedApiIndex).Where(n => n != CloudSettingsOptions.Other)
                .Select(n => CloudSettingsOptions.Get(n)).Subscribe((v) =>
                {
                    // Preset entry: copy both URLs from the table row and lock the text boxes. The
                    // two Where filters split every index value, so exactly one of the two
                    // handlers runs. WhenAnyValue emits the current index on subscribe, so this
                    // also runs at Bind.
                    CloudServiceUrl = v.CloudServiceUrl;
                    ConnectApiUrl = v.ConnectApiUrl;
                    IsApiTextEditable = false;
                }));

            O(this.WhenAnyValue(p => p.SelectedApiIndex).Where(n => n == CloudSettingsOptions.Other)
               .Subscribe((v) =>
               {
                   // Custom entry: restore the last custom URLs saved by the text-box
                   // subscriptions below and unlock the text boxes.
                   CloudServiceUrl = _userSettings.GetString("cloudServiceCustomUrl", string.Empty);
                   ConnectApiUrl = _userSettings.GetString("connectApiCustomUrl", string.Empty);
                   IsApiTextEditable = true;
               }));

            // Saves the choice only after the index has held still for 800 ms, so quick scrolling
            // through the list does not write every value passed; Unbind saves a pending one at once.
            O(this.WhenAnyValue(vm => vm.SelectedApiIndex).TakeUntil(_unbinding).DistinctUntilChanged().Throttle(TimeSpan.FromMilliseconds(ValueChangeWaitTimeMs)).Subscribe((v) =>
            {
                // Example: choosing QA2 (3) and then leaving the index alone for 800 ms stores
                // environmentId 3, environmentName "QA2" and awsEnvironment 1. The name is read
                // from the current SelectedApiIndex rather than from v.
                _userSettings.SetInt("environmentId", v);
                _userSettings.SetString("environmentName", CloudSettingsOptions.Get(this.SelectedApiIndex).Name);

                // so we don't break JC1 access store this as the old environment setting.
                if (v == CloudSettingsOptions.Production)
                {
                    _userSettings.SetInt("awsEnvironment", 0);
                }
                else
                {
                    _userSettings.SetInt("awsEnvironment", 1);
                }
            }));

            // identity server selector
            O(this.WhenAnyValue(p => p.IdentityServerSelectedIndex).Select(n => CloudSettingsOptions.Get(n)).Subscribe((v) =>
            {
                // This selector is not throttled. It writes identityServerId and
                // identityServerName on every emission, including the initial one at Bind.
                if (v.Id == CloudSettingsOptions.IdentityOther)
                {
                    IsIdentityTextEditable = true;
                    // Custom identity server: unlock the box and show the last custom URL that was
                    // saved.
                    IdentityServiceUrl = _userSettings.GetString("identityServerCustomUrl", string.Empty);
                }
                else
                {
                    IsIdentityTextEditable = false;
                    IdentityServiceUrl = v.IdentityServer;
                }

                // The stored name is the row's IdentityServer value, which for preset rows is the
                // server host.
                _userSettings.SetInt("identityServerId", v.Id);
                _userSettings.SetString("identityServerName", v.IdentityServer);
            }));

            // text box
            O(this.WhenAnyValue(vm => vm.ConnectApiUrl).TakeUntil(_unbinding).DistinctUntilChanged().Throttle(TimeSpan.FromMilliseconds(ValueChangeWaitTimeMs)).Subscribe((v) =>
            {
                // Every URL the box shows, preset or typed, is saved as the active one. It is also
                // saved as the custom value only while the custom entry is selected when the
                // throttle fires. So choosing a preset and then returning to the custom entry
                // brings back what was typed.
                _userSettings.SetString("connectApiUrl", v);
                if (this.SelectedApiIndex == CloudSettingsOptions.Other)
                {
                    _userSettings.SetString("connectApiCustomUrl", v);
                }
            }));

            O(this.WhenAnyValue(vm => vm.CloudServiceUrl).TakeUntil(_unbinding).DistinctUntilChanged().Throttle(TimeSpan.FromMilliseconds(ValueChangeWaitTimeMs)).Subscribe((v) =>
            {
                // Same pattern as the API URL, under the cloudServiceUrl and cloudServiceCustomUrl
                // keys.
                _userSettings.SetString("cloudServiceUrl", v);
                if (this.SelectedApiIndex == CloudSettingsOptions.Other)
                {
                    _userSettings.SetString("cloudServiceCustomUrl", v);
                }
            }));

            O(this.WhenAnyValue(vm => vm.IdentityServiceUrl).TakeUntil(_unbinding).DistinctUntilChanged().Throttle(TimeSpan.FromMilliseconds(ValueChangeWaitTimeMs)).Subscribe((v) =>
            {
                // Same pattern for the identity URL; the custom value is gated on
                // IdentityServerSelectedIndex being IdentityOther.
                _userSettings.SetString("identityServerUrl", v);

                if (this.IdentityServerSelectedIndex == CloudSettingsOptions.IdentityOther)
                {
                    _userSettings.SetString("identityServerCustomUrl", v);
                }
            }));
        }

        public override void Unbind()
        {
            // Signals before base.Unbind, so each throttled stream completes and emits any pending
            // value first.
            _unbinding.OnNext(Unit.Default);
            base.Unbind();
        }

        public void IndexChanged(int index)
        {
            // Target of IndexChangedCommand. Setting the property is enough, because Bind's
            // subscriptions react to the change.
            this.SelectedApiIndex = index;
        }

        public void IdentityServerIndexChanged(int index)
        {
            // Target of IdentityServerEnvIndexChangedCommand; the identity subscription in Bind
            // does the rest.
            this.IdentityServerSelectedIndex = index;
        }
    }
}
