/*
 * Reports location permission, device state and the best current fix by combining the injected
 * permission service with the system location manager. Status, Position and Sources are rebuilt on
 * every read from each provider's last known location, while live listener updates are only
 * forwarded through PostLocationChanged. Start requests updates and begins a one-second poll on
 * the main thread that posts a status change whenever permission, fix quality or device state
 * differs from the previous tick. Stop disposes that poll and detaches the listener, so it relies
 * on Start having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using Android.App;
using Android.Locations;
using Fabric.Services;
using ReactiveUI;
using Splat;

namespace Mobile.AndroidOS.Services
{
    /// <summary>
    /// Location service that polls permission and device state once a second and picks the best fix
    /// from the providers' last known locations.
    /// </summary>
    public class PositionService : PositionServiceBase
    {
        private readonly LocationManager _locationManager;
        private readonly LocationListener _listener;
        private readonly IPermissionService _permissionService;
        /// <summary>
        /// Holds the one-second polling subscription created by Start and disposed by Stop.
        /// </summary>
        private IDisposable _statusObservable;
        /// <summary>
        /// Device state and status from the previous poll tick; they start as false and the enum
        /// default, which the first tick compares against.
        /// </summary>
        private bool _lastDeviceLocationServiceStatus;
        private PositionServiceStatus _lastAppPermissionStatus;

        /// <summary>
        /// Each read rechecks permission and providers and rebuilds the position, so repeated reads
        /// can cost several system calls.
        /// </summary>
        public override PositionServiceStatus Status => GetStatus();

        public override Position Position => GetPosition();

        public override List<PositionSource> Sources => GetSources();

        public PositionService(IPermissionService permissionService)
        {
            _permissionService = permissionService;
            _locationManager = Application.Context.GetSystemService("location") as LocationManager;
            _listener = new LocationListener();
            // The listener is wired once here; Start and Stop only attach it to and detach it from
            // the location manager.
            _listener.LocationChanged += OnLocationChanged;
        }

        /// <summary>
        /// Only latitude and longitude are copied from a live update, so accuracy, timestamp and
        /// altitude keep their defaults in the posted position.
        /// </summary>
        private void OnLocationChanged(object sender, LocationChangedEventArgs e)
        {
            var pos = new Position()
            {
                Longitude = e.Location.Longitude,
                Latitude = e.Location.Latitude
            };
            this.PostLocationChanged(pos);
        }

        /// <summary>
        /// The passive provider only relays fixes obtained by other providers, so it being enabled
        /// does not mean device location is on.
        /// </summary>
        public override bool IsEnabledForDevice()
        {
            foreach (var s in Sources)
                if (s.IsEnabled && s.Name != "passive") return true;

            return false;
        }

        public override bool IsAuthorizedForApp()
        {
            return _permissionService.HasPermission(Permission.Location);
        }

        /// <summary>
        /// Requires IsAuthorizedForApp and IsEnabledForDevice to both be true before updates are
        /// requested, but the status poll starts either way so later permission or setting changes
        /// are still noticed.
        /// </summary>
        public override void Start()
        {
            // Updates are requested from every provider, enabled or not, with zero minimum time
            // and distance.
            if (IsAuthorizedForApp() && IsEnabledForDevice())
            {
                int count = 0;
                // GetProviders(false) lists disabled providers as well as enabled ones.
                foreach (var provider in this._locationManager.GetProviders(false))
                {
                    _locationManager.RequestLocationUpdates(provider, 0, 0, _listener);
                    count++;
                }
                LogHost.Default.Info($"Started {count} location providers");
            }

            // There is no delegate for changes in permission.  Need to check them manually
            _statusObservable = Observable.Interval(TimeSpan.FromSeconds(1))
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(x => { StatusUpdate(); });
        }

        public override void Stop()
        {
            // Stop assumes Start was called before; otherwise the subscription is null.
            _statusObservable.Dispose();
            _locationManager.RemoveUpdates(_listener);
            LogHost.Default.Info("Stopped location listener");
        }

        /// <summary>
        /// Each read of Status re-queries permission, providers and the current fix, so a change in
        /// fix quality also triggers a post.
        /// </summary>
        private void StatusUpdate()
        {
            // A change is posted only when status or device state differs from the previous tick;
            // the first tick compares with default values.
            if (_lastAppPermissionStatus != Status || _lastDeviceLocationServiceStatus != IsEnabledForDevice())
            {
                PostStatusChanged(Status);
            }

            _lastAppPermissionStatus = Status;
            _lastDeviceLocationServiceStatus = IsEnabledForDevice();
        }

        private bool LocationProvidersAvailable()
        {
            var availableProviders = _locationManager.GetProviders(false);
            return availableProviders.Count > 0;
        }

        private bool LocationProvidersEnabled()
        {
            var availableProviders = _locationManager.GetProviders(false);
            // Unlike IsEnabledForDevice, this count includes the passive provider.
            int enabled = 0;
            foreach (var provider in availableProviders)
                if (_locationManager.IsProviderEnabled(provider))
                    enabled++;

            return enabled > 0;
        }

        /// <summary>
        /// Checks run in order, so a missing permission reports Unauthorized even when location is
        /// also off on the device.
        /// </summary>
        private PositionServiceStatus GetStatus()
        {
            if (!IsAuthorizedForApp())
                return PositionServiceStatus.Unauthorized;
            if (!IsEnabledForDevice())
                return PositionServiceStatus.DeviceOff;
            var position = GetPosition();
            if (position != null)
            {
                // Accurate needs a fix more precise than MinGpsAccuracyFeet and newer than
                // MinGpsAccuracyMinutes; any older or coarser fix gives Inaccurate.
                if (position.Accuracy < MinGpsAccuracyFeet &&
                    position.TimeStamp > DateTime.UtcNow.Subtract(new TimeSpan(0, MinGpsAccuracyMinutes, 0)))
                    return PositionServiceStatus.Accurate;
                return PositionServiceStatus.Inaccurate;
            }
            return PositionServiceStatus.NoPosition;
        }

        private List<PositionSource> GetSources()
        {
            var list = new List<PositionSource>();

            // A source is listed for every provider, and its Position stays null when the provider
            // has no last known location.
            foreach (var provider in _locationManager.GetProviders(false))
            {
                var bp = new PositionSource()
                {
                    Name = provider,
                    IsEnabled = _locationManager.IsProviderEnabled(provider)
                };
                list.Add(bp);
                var lastKnown = _locationManager.GetLastKnownLocation(provider);
                if (lastKnown != null)
                {
                    // Location time is milliseconds since the Unix epoch, hence the 1970 base.
                    // Accuracy and altitude start at double.MaxValue so a fix without them sorts
                    // last by accuracy and never passes the Accurate check.
                    var p = new Position()
                    {
                        Latitude = lastKnown.Latitude,
                        Longitude = lastKnown.Longitude,
                        TimeStamp = new DateTime(1970, 1, 1, 0, 0, 0).AddMilliseconds(lastKnown.Time),
                        Accuracy = double.MaxValue,
                        Altitude = double.MaxValue,
                        ProviderName = provider
                    };
                    // Metres become feet at 3.28084 each, so a 10 m accuracy becomes about 32.8
                    // ft.
                    if (lastKnown.HasAccuracy)
                        p.Accuracy = lastKnown.Accuracy * 3.28084; // convert meters to feet
                    if (lastKnown.HasAltitude)
                        p.Altitude = lastKnown.Altitude * 3.28084;  // convert meters to feet
                    bp.Position = p;
                }
            }

            return list;
        }

        /// <summary>
        /// Sources are split by age: newer than MinGpsAccuracyMinutes, between that and
        /// MaxGpsAccuracyMinutes, and older; the most precise fix from the freshest non-empty group
        /// wins.
        /// </summary>
        private Position GetPosition()
        {
            // With MinGpsAccuracyMinutes at 2 and MaxGpsAccuracyMinutes at 10, a fix 1 minute old
            // is excellent, 5 minutes old acceptable and 15 minutes old only accepted; a fix
            // exactly 2 or 10 minutes old falls in the acceptable group.
            var sources = GetSources();
            // Sources without a last known location have a null timestamp, so they fall into no
            // group.
            var accepted = sources.Where(x => x.Position?.TimeStamp < DateTime.UtcNow.Subtract(new TimeSpan(0, MaxGpsAccuracyMinutes, 0))).OrderBy(x => x.Position?.Accuracy);
            var acceptable = sources.Where(x => x.Position?.TimeStamp >= DateTime.UtcNow.Subtract(new TimeSpan(0, MaxGpsAccuracyMinutes, 0))
                && x.Position?.TimeStamp <= DateTime.UtcNow.Subtract(new TimeSpan(0, MinGpsAccuracyMinutes, 0))).OrderBy(x => x.Position?.Accuracy);
            var excellent = sources.Where(x => x.Position?.TimeStamp > DateTime.UtcNow.Subtract(new TimeSpan(0, MinGpsAccuracyMinutes, 0))).OrderBy(x => x.Position?.Accuracy);
            // Each group is sorted by ascending accuracy in feet, so the first entry is the
            // tightest fix of the freshest non-empty group, even when an older group holds a more
            // precise one.
            if (excellent.Count() > 0)
                return excellent.FirstOrDefault().Position;
            if (acceptable.Count() > 0)
                return acceptable.FirstOrDefault().Position;
            if (accepted.Count() > 0)
                return accepted.FirstOrDefault().Position;
            // Null means no provider had a last known location, which GetStatus reports as
            // NoPosition.
            return null;
        }
    }

    /// <summary>
    /// Bridges the Java location callback interface to .NET events.
    /// </summary>
    internal class LocationListener : Java.Lang.Object, ILocationListener
    {
        /// <summary>
        /// PositionService subscribes only to LocationChanged; the other events are raised for any
        /// other subscriber.
        /// </summary>
        public delegate void LocationChangedEventHandler(object sender, LocationChangedEventArgs args);
        public delegate void ProviderDisabledEventHandler(object sender, ProviderDisabledEventArgs args);
        public delegate void ProviderEnabledEventHandler(object sender, ProviderEnabledEventArgs args);
        public delegate void StatusChangedEventHandler(object sender, StatusChangedEventArgs args);

        public event LocationChangedEventHandler LocationChanged;
        public event ProviderDisabledEventHandler ProviderDisabled;
        public event ProviderEnabledEventHandler ProviderEnabled;
        public event StatusChangedEventHandler StatusChanged;

        public void OnLocationChanged(Android.Locations.Location location)
        {
            // The null-conditional invoke makes a callback with no subscriber a no-op instead of a
            // null reference error.
            LocationChanged?.Invoke(this, new LocationChangedEventArgs(location));
        }

        public void OnProviderDisabled(string provider)
        {
            ProviderDisabled?.Invoke(this, new ProviderDisabledEventArgs(provider));
        }

        public void OnProviderEnabled(string provider)
        {
            ProviderEnabled?.Invoke(this, new ProviderEnabledEventArgs(provider));
        }

        public void OnStatusChanged(string provider, Android.Locations.Availability status, Android.OS.Bundle extras)
        {
            StatusChanged?.Invoke(this, new StatusChangedEventArgs(provider, status, extras));
        }
    }

}
