/*
 * Lists nearby hospitals or restaurants for a place by requesting them through the data service's
 * Yelp source. SetPlace stores the place name and coordinates, and UpdateListings reads them for
 * every request. The category commands record an analytics tap and then call UpdateListings.
 * UpdateListings switches IsLoading, IsLoaded and IsError through a load cycle and refills Items
 * sorted by distance. BusinessCategory remembers the last category chosen, so a later SetPlace
 * reloads that same category. OpenUri records which kind of item was picked and opens its link in
 * a browser.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using Fabric.Model.DataObjects;
using Fabric.Services;
using ReactiveUI;
using Splat;

namespace Fabric.ViewModels
{
    public class SiteHubNearbyViewModel : BaseViewModel, IListableViewModel<Business>
    {
        public RelayCommand ShowHospitalsCommand { get; set; }

        public RelayCommand ShowRestaurantsCommand { get; set; }

        public RelayCommand<Uri> OpenUriCommand { get; set; }

        public RelayCommand OpenYelpCommand { get; set; }

        #region Properties

        private bool _isLoading;
        public bool IsLoading
        {
            get { return _isLoading; }
            set { this.RaiseAndSetIfChanged(ref _isLoading, value); }
        }

        private bool _isLoaded;
        public bool IsLoaded
        {
            get { return _isLoaded; }
            set { this.RaiseAndSetIfChanged(ref _isLoaded, value); }
        }

        private bool _isError;
        public bool IsError
        {
            get { return _isError; }
            set { this.RaiseAndSetIfChanged(ref _isError, value); }
        }

        private BusinessCategory _businessCategory;
        public BusinessCategory BusinessCategory
        {
            get { return _businessCategory; }
            set { this.RaiseAndSetIfChanged(ref _businessCategory, value); }
        }

        public ObservableList<Business> Items { get; internal set; }

        #endregion

        private readonly IDataService _dataService;
        private readonly IAppLauncherService _appLauncherService;
        private readonly IConnectivityService _connectivityService;
        private readonly IAnalyticsService _analyticsService;

        private string _placeName;
        /// <summary>
        /// Null when SetPlace received a value within 0.001 of zero, so that coordinate is left out
        /// of the request.
        /// </summary>
        private double? _latitude;
        private double? _longitude;

        public SiteHubNearbyViewModel(IAnalyticsService analyticsService,
                                      IAppLauncherService appLauncherService,
                                      IConnectivityService connectivityService,
                                      IDataService dataService,
                                      ILocalizationService localizationService,
                                      ISessionService sessionService)
            : base(localizationService, sessionService)
        {
            _analyticsService = analyticsService;
            _appLauncherService = appLauncherService;
            _connectivityService = connectivityService;
            _dataService = dataService;

            Items = new ObservableList<Business>();
            ShowHospitalsCommand = new RelayCommand(ShowHospitals);
            ShowRestaurantsCommand = new RelayCommand(ShowRestaurants);
            OpenUriCommand = new RelayCommand<Uri>(OpenUri);
            OpenYelpCommand = new RelayCommand(OpenYelp);
        }

        public override void InitialUpdate()
        {
            base.InitialUpdate();
        }

        public override void ScreenDismissed(Screen screen, string extras)
        {
            base.ScreenDismissed(screen, extras);
        }

        public override void Bind()
        {
            base.Bind();

            _analyticsService.Show(AnalyticsService.Feature.SiteHubNearby);
        }

        public override void Unbind()
        {
            base.Unbind();
        }

        #region Commands

        private void ShowHospitals()
        {
            _analyticsService.Tap(AnalyticsService.Feature.SiteHubNearby, AnalyticsService.Property.HospitalsButton);

            UpdateListings(BusinessCategory.Hospital);
        }

        private void ShowRestaurants()
        {
            _analyticsService.Tap(AnalyticsService.Feature.SiteHubNearby, AnalyticsService.Property.RestaurantsButton);

            UpdateListings(BusinessCategory.Restaurant);
        }

        private void OpenUri(Uri uri)
        {
            // Only Hospital and Restaurant produce a selection event. Any other category still
            // opens the browser, just without analytics.
            switch (_businessCategory)
            {
                case BusinessCategory.Hospital:
                    _analyticsService.Select(AnalyticsService.Feature.SiteHubNearby, AnalyticsService.Property.HospitalItem);
                    break;
                case BusinessCategory.Restaurant:
                    _analyticsService.Select(AnalyticsService.Feature.SiteHubNearby, AnalyticsService.Property.RestaurantItem);
                    break;
            }

            _appLauncherService.LaunchWebBrowser(uri);
        }

        private void OpenYelp()
        {
            _appLauncherService.LaunchWebBrowser(new Uri("http://www.yelp.com"));
        }

        #endregion

        /// <summary>
        /// A call made while a request is running is dropped, not queued, and BusinessCategory is
        /// only set after this guard. So a category tap during a load changes nothing, and neither
        /// do new coordinates until the next call.
        /// </summary>
        private void UpdateListings(BusinessCategory businessCategory)
        {
            // Only allow one query request at a time.
            if (IsLoading)
            {
                return;
            }

            BusinessCategory = businessCategory;

            IsLoading = true;
            IsLoaded = false;
            IsError = false;

            // An empty list is left untouched, so no clear update is sent for it.
            if (Items.Count > 0)
            {
                Items.BeginUpdate();
                Items.Clear();
                Items.CommitUpdate();
            }

            // The enum name, such as "Hospital", is the category string sent. The place fields may
            // be null if SetPlace has not run or gave near-zero coordinates. The completion
            // callback does nothing, because both outcomes are handled in the success and error
            // callbacks.
            O(_dataService.Yelp.Request(BusinessCategory.ToString(), _placeName, _latitude, _longitude)
                          .Execute(s =>
                          {
                              IsLoading = false;
                              IsLoaded = true;
                              IsError = false;

                              Items.BeginUpdate();
                              // OrderBy sorts by ascending distance and is stable, so businesses
                              // at equal distance keep the order the service returned.
                              Items.Set(s.OrderBy(x => x.Distance));
                              Items.CommitUpdate();
                          },
                          e =>
                          {
                              IsLoading = false;
                              IsLoaded = false;
                              IsError = true;

                              // Only the connectivity state goes into the log. The error object e
                              // itself is not recorded.
                              var status = _connectivityService.HasConnectivity ? "network ok" : "no network";
                              LogHost.Default.Error($"SNVM:UpdateListings failed ({status})");
                          }, () => { }));
        }

        public void SetPlace(string placeName, double latitude, double longitude)
        {
            _placeName = placeName;
            // Latitude and longitude are tested separately. For example, SetPlace("X", 0.0005,
            // 12.3) stores a null latitude and a longitude of 12.3.
            _latitude = Math.Abs(latitude) > 0.001 ? latitude : (double?)null;
            _longitude = Math.Abs(longitude) > 0.001 ? longitude : (double?)null;

            // Reloads whichever category is current. If a load is already running, the call is
            // dropped by the guard, but the new place is kept for the next request.
            UpdateListings(BusinessCategory);
        }
    }
}
