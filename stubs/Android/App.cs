// Stand-in for the Android host (Mono.Android): the application, its context, activities, intents,
// bundles, shared preferences, system services and resources. The device they describe (network,
// location, permissions, battery, screen) is plain state that the host program can change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android.Content.PM;
using Android.Content.Res;
using Android.Locations;
using Android.Net;
using Android.OS;
using Android.Util;
using Android.Views;

namespace Android.App
{
    public enum Result
    {
        Ok = -1
    }

    /// <summary>
    /// The app's context, and the simulated device the app runs on.
    /// </summary>
    public class Application : Content.Context
    {
        private static readonly Lazy<Application> Instance = new Lazy<Application>(() => new Application());

        public static Content.Context Context => Instance.Value;

        /// <summary>
        /// The data folder: shared preferences and the app's files live under it.
        /// </summary>
        public static string DataDirectory => Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);

        public static bool NetworkConnected { get; set; } = true;

        public static bool LocationEnabled { get; set; } = true;

        /// <summary>
        /// Both location permissions start granted in this stub, unlike Android, where runtime
        /// permissions start denied until the user allows them.
        /// </summary>
        public static HashSet<string> GrantedPermissions { get; } = new HashSet<string>
        {
            "android.permission.ACCESS_COARSE_LOCATION", "android.permission.ACCESS_FINE_LOCATION"
        };

        /// <summary>
        /// Raised for each activity the app starts (a browser, a map): the intent it started.
        /// </summary>
        public static event EventHandler<Content.Intent> ActivityStarted;

        internal static void OnActivityStarted(Content.Intent intent) => ActivityStarted?.Invoke(Context, intent);
    }

    public class Activity : Content.Context
    {
        private readonly FrameLayoutRoot _content;

        public Activity()
        {
            _content = new FrameLayoutRoot(this) { Id = global::Android.Resource.Id.Content };
            Window = new Window();
        }

        public string Title { get; set; }

        public Window Window { get; }

        public Content.PM.ScreenOrientation RequestedOrientation { get; set; }

        /// <summary>
        /// The root of the activity's views (android.R.id.content).
        /// </summary>
        public ViewGroup ContentView => _content;

        public View FindViewById(int id) => _content.FindViewById(id);

        public Content.Intent ResultData { get; private set; }

        /// <summary>
        /// Raised when the activity finishes, so its result can be handed back.
        /// </summary>
        public event EventHandler Finished;

        /// <summary>
        /// The result code is ignored in this stub; only the data is kept, whereas Android keeps
        /// both.
        /// </summary>
        public void SetResult(Result resultCode, Content.Intent data)
        {
            ResultData = data;
        }

        public void Finish()
        {
            Finished?.Invoke(this, EventArgs.Empty);
        }

        private class FrameLayoutRoot : ViewGroup
        {
            public FrameLayoutRoot(Content.Context context) : base(context) { }
        }
    }
}

namespace Android.Views
{
    public enum SoftInput
    {
        StateHidden = 2
    }

    public class Window
    {
        /// <summary>
        /// Empty in this stub, unlike Android, where it sets how the soft keyboard behaves for the
        /// window.
        /// </summary>
        public void SetSoftInputMode(SoftInput mode) { }
    }

    public interface IWindowManager : Runtime.IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    public class Display
    {
        public void GetMetrics(DisplayMetrics metrics)
        {
            metrics.WidthPixels = Content.Res.Resources.ScreenWidth;
            metrics.HeightPixels = Content.Res.Resources.ScreenHeight;
        }
    }
}

namespace Android.Content
{
    public enum FileCreationMode
    {
        Private = 0
    }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000
    }

    public enum ReceiverFlags
    {
        NotExported = 4
    }

    public abstract class Context : Java.Lang.Object
    {
        public const string ConnectivityService = "connectivity";
        public const string BatteryService = "batterymanager";
        public const string WindowService = "window";
        public const string LocationService = "location";

        private static readonly List<(BroadcastReceiver Receiver, IntentFilter Filter)> Receivers = new List<(BroadcastReceiver, IntentFilter)>();
        private static readonly Dictionary<string, SharedPreferences> Preferences = new Dictionary<string, SharedPreferences>();
        private static readonly Dictionary<string, Java.Lang.Object> Services = new Dictionary<string, Java.Lang.Object>
        {
            { ConnectivityService, new ConnectivityManager() },
            { BatteryService, new BatteryManager() },
            { WindowService, new WindowManager() },
            { LocationService, new LocationManager() }
        };

        public string PackageName => "mobile.androidos";

        public Context ApplicationContext => App.Application.Context;

        public Resources Resources { get; } = new Resources();

        public PackageManager PackageManager { get; } = new PackageManager();

        public Java.Lang.Object GetSystemService(string name) => Services.TryGetValue(name, out var service) ? service : null;

        /// <summary>
        /// In this stub this only raises ActivityStarted and never fails, unlike Android, which
        /// throws when no activity handles the intent.
        /// </summary>
        public void StartActivity(Intent intent) => App.Application.OnActivityStarted(intent);

        /// <summary>
        /// Delivers the intent at once to every receiver registered for its action.
        /// </summary>
        public void SendBroadcast(Intent intent)
        {
            List<BroadcastReceiver> receivers;
            lock (Receivers) receivers = Receivers.Where(r => r.Filter.Actions.Contains(intent.Action)).Select(r => r.Receiver).ToList();
            foreach (var receiver in receivers)
            {
                receiver.OnReceive(this, intent);
            }
        }

        /// <summary>
        /// The flags are ignored and null is always returned in this stub, unlike Android, which
        /// returns the current sticky intent if one matches.
        /// </summary>
        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter, ReceiverFlags flags)
        {
            lock (Receivers) Receivers.Add((receiver, filter));
            return null;
        }

        public void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (Receivers) Receivers.RemoveAll(r => r.Receiver == receiver);
        }

        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            // The file mode is ignored and the values are stored as JSON, unlike Android, which
            // stores XML files in shared_prefs.
            var path = Path.Combine(App.Application.DataDirectory, "shared_prefs", name + ".json");
            lock (Preferences)
            {
                if (!Preferences.TryGetValue(path, out var preferences))
                {
                    preferences = new SharedPreferences(path);
                    Preferences[path] = preferences;
                }
                return preferences;
            }
        }

        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => new TypedArray(set, attrs);

        private class WindowManager : Java.Lang.Object, IWindowManager
        {
            public Display DefaultDisplay { get; } = new Display();
        }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class IntentFilter : Java.Lang.Object
    {
        internal List<string> Actions { get; } = new List<string>();

        public void AddAction(string action) => Actions.Add(action);
    }

    public class ComponentName : Java.Lang.Object
    {
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";

        public Intent() { }

        public Intent(string action) { Action = action; }

        public Intent(string action, Net.Uri uri) { Action = action; Data = uri; }

        public string Action { get; private set; }

        public Net.Uri Data { get; private set; }

        public Bundle Extras { get; private set; }

        public Intent SetAction(string action) { Action = action; return this; }

        public Intent SetData(Net.Uri data) { Data = data; return this; }

        /// <summary>
        /// SetPackage, SetFlags and AddFlags return the intent without recording anything in this
        /// stub, unlike Android, which stores the package and flags.
        /// </summary>
        public Intent SetPackage(string package) => this;

        public Intent SetFlags(ActivityFlags flags) => this;

        public Intent AddFlags(ActivityFlags flags) => this;

        public Intent PutExtra(string name, string value)
        {
            Extras = Extras ?? new Bundle();
            Extras.PutString(name, value);
            return this;
        }

        /// <summary>
        /// The device has an app for every view intent (a browser, a map).
        /// </summary>
        public ComponentName ResolveActivity(PackageManager packageManager) => Action == ActionView ? new ComponentName() : null;

        public override string ToString() => $"{Action} {Data}";
    }

    public interface ISharedPreferences
    {
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutString(string key, string value);
        bool Commit();
    }

    /// <summary>
    /// Preferences kept in a JSON file, written on each commit.
    /// </summary>
    internal class SharedPreferences : ISharedPreferences
    {
        private readonly string _path;
        private readonly Dictionary<string, JsonElement> _values;

        public SharedPreferences(string path)
        {
            _path = path;
            _values = File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path))
                : new Dictionary<string, JsonElement>();
        }

        /// <summary>
        /// A stored value of another type gives the default here, unlike Android, which throws a
        /// ClassCastException.
        /// </summary>
        public int GetInt(string key, int defValue) { lock (_values) return _values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defValue; }

        public long GetLong(string key, long defValue) { lock (_values) return _values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt64() : defValue; }

        public string GetString(string key, string defValue) { lock (_values) return _values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defValue; }

        public ISharedPreferencesEditor Edit() => new Editor(this);

        private class Editor : ISharedPreferencesEditor
        {
            private readonly SharedPreferences _preferences;
            private readonly Dictionary<string, JsonElement> _changes = new Dictionary<string, JsonElement>();

            public Editor(SharedPreferences preferences) { _preferences = preferences; }

            public ISharedPreferencesEditor PutInt(string key, int value) { _changes[key] = JsonSerializer.SerializeToElement(value); return this; }

            public ISharedPreferencesEditor PutLong(string key, long value) { _changes[key] = JsonSerializer.SerializeToElement(value); return this; }

            public ISharedPreferencesEditor PutString(string key, string value) { _changes[key] = JsonSerializer.SerializeToElement(value); return this; }

            public bool Commit()
            {
                lock (_preferences._values)
                {
                    foreach (var change in _changes) _preferences._values[change.Key] = change.Value;
                    Directory.CreateDirectory(Path.GetDirectoryName(_preferences._path));
                    File.WriteAllText(_preferences._path, JsonSerializer.Serialize(_preferences._values));
                }
                return true;
            }
        }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Sensor = 4,
        Portrait = 1
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    public class PackageManager : Java.Lang.Object
    {
        /// <summary>
        /// The package name is ignored and the version is always "1.0" in this stub, unlike
        /// Android, which throws for a package that is not installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, int flags) => new PackageInfo { VersionName = "1.0" };
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; set; }
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public bool GetBoolean(string key) => _values.TryGetValue(key, out var v) && v is bool b && b;

        public string GetString(string key) => _values.TryGetValue(key, out var v) ? v as string : null;

        public void PutBoolean(string key, bool value) => _values[key] = value;

        public void PutString(string key, string value) => _values[key] = value;

        public ICollection<string> KeySet() => _values.Keys.ToList();
    }

    public static class Build
    {
        public static string Device => "stand-in";

        public static class VERSION
        {
            public static string Release => "9";
        }
    }

    public enum BatteryProperty
    {
        Capacity = 4
    }

    public class BatteryManager : Java.Lang.Object
    {
        public static int Level { get; set; } = 85;

        public int GetIntProperty(int id) => id == (int)BatteryProperty.Capacity ? Level : 0;
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string _text;

        private Uri(string text) { _text = text; }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public static string Encode(string s) => System.Uri.EscapeDataString(s);

        public override string ToString() => _text;
    }

    public enum NetCapability
    {
        Internet = 12
    }

    public class Network : Java.Lang.Object
    {
    }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsAvailable => App.Application.NetworkConnected;

        public bool IsConnected => App.Application.NetworkConnected;
    }

    public class NetworkCapabilities : Java.Lang.Object
    {
        public bool HasCapability(NetCapability capability) => App.Application.NetworkConnected;
    }

    /// <summary>
    /// The device has one network, up while Application.NetworkConnected is set.
    /// </summary>
    public class ConnectivityManager : Java.Lang.Object
    {
        /// <summary>
        /// This stub always reports one network info, even while disconnected; only its IsConnected
        /// follows the setting.
        /// </summary>
        public NetworkInfo[] GetAllNetworkInfo() => new[] { new NetworkInfo() };

        public Network[] GetAllNetworks() => App.Application.NetworkConnected ? new[] { new Network() } : new Network[0];

        public NetworkCapabilities GetNetworkCapabilities(Network network) => new NetworkCapabilities();
    }
}

namespace Android.Locations
{
    public enum Availability
    {
        OutOfService = 0,
        TemporarilyUnavailable = 1,
        Available = 2
    }

    public class Location : Java.Lang.Object
    {
        public Location(string provider) { Provider = provider; }
        public string Provider { get; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        /// <summary>Milliseconds since 1970 UTC.</summary>
        public long Time { get; set; }
        public float Accuracy { get; set; }
        public bool HasAccuracy => Accuracy > 0;
        public double Altitude { get; set; }
        public bool HasAltitude { get; set; }
    }

    public interface ILocationListener : Runtime.IJavaObject
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider);
        void OnProviderEnabled(string provider);
        void OnStatusChanged(string provider, Availability status, Bundle extras);
    }

    public class LocationChangedEventArgs : EventArgs
    {
        public LocationChangedEventArgs(Location location) { Location = location; }
        public Location Location { get; }
    }

    public class ProviderDisabledEventArgs : EventArgs
    {
        public ProviderDisabledEventArgs(string provider) { Provider = provider; }
        public string Provider { get; }
    }

    public class ProviderEnabledEventArgs : EventArgs
    {
        public ProviderEnabledEventArgs(string provider) { Provider = provider; }
        public string Provider { get; }
    }

    public class StatusChangedEventArgs : EventArgs
    {
        public StatusChangedEventArgs(string provider, Availability status, Bundle extras) { Provider = provider; Status = status; Extras = extras; }
        public string Provider { get; }
        public Availability Status { get; }
        public Bundle Extras { get; }
    }

    /// <summary>
    /// The device's GPS and network providers. A fix set with SetLocation is the providers' last
    /// known location and goes to every listener; both follow Application.LocationEnabled.
    /// </summary>
    public class LocationManager : Java.Lang.Object
    {
        private static readonly List<ILocationListener> Listeners = new List<ILocationListener>();
        private static Location _last;

        public static void SetLocation(double latitude, double longitude, float accuracyMeters)
        {
            _last = new Location("gps")
            {
                Latitude = latitude, Longitude = longitude, Accuracy = accuracyMeters,
                Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
            };
            List<ILocationListener> listeners;
            lock (Listeners) listeners = Listeners.ToList();
            foreach (var listener in listeners) listener.OnLocationChanged(_last);
        }

        public IList<string> GetProviders(bool enabledOnly) => enabledOnly && !App.Application.LocationEnabled ? new List<string>() : new List<string> { "gps", "network" };

        public bool IsProviderEnabled(string provider) => App.Application.LocationEnabled;

        /// <summary>
        /// In this stub only "gps" returns the fix; "network" always gives null.
        /// </summary>
        public Location GetLastKnownLocation(string provider) => App.Application.LocationEnabled && provider == "gps" ? _last : null;

        /// <summary>
        /// The provider, minTime and minDistance are ignored in this stub: every SetLocation call
        /// reaches each listener at once, on the caller's thread.
        /// </summary>
        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            lock (Listeners) if (!Listeners.Contains(listener)) Listeners.Add(listener);
        }

        public void RemoveUpdates(ILocationListener listener)
        {
            lock (Listeners) Listeners.Remove(listener);
        }
    }
}

namespace Android.Util
{
    public interface IAttributeSet
    {
        string GetAttributeValue(string namespaceUri, string name);
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2
    }

    public static class StateSet
    {
        public static int[] WildCard { get; } = new int[0];
    }
}
