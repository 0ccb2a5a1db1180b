using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using BluetoothLE.Simulated;
using Com.Mitato.Mobile.Dotnet;
using DryIoc;
using Fabric.BluetoothLE.Core.Contracts;
using Fabric.Services;
using Mobile.AndroidOS;
using Mobile.Shared;
using Fragment = Android.Support.V4.App.Fragment;

namespace Host
{
    /// <summary>
    /// Plays the Java host app's part: it calls the app through its NativeBridge, shows each screen
    /// in an activity of its own, routes the app's broadcasts (a present opens the screen, a dismiss
    /// hands the result back to the presenting screen, a command is printed, a sign-in and a sync
    /// are answered) and lets a person tap, type and draw on what is shown.
    /// </summary>
    public class AppHost : IDisposable
    {
        private readonly List<OpenScreen> _screens = new List<OpenScreen>();
        private readonly List<string> _events = new List<string>();
        private readonly Receiver _receiver;
        private readonly Dictionary<int, string> _idNames;
        private readonly JsonElement _seed;

        public AppHost(string dataDirectory)
        {
            // The app keeps its files (settings, database, log) in the user's local data folder.
            Directory.CreateDirectory(dataDirectory);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataDirectory);

            _idNames = typeof(Mobile.AndroidOS.Resource.Id).GetFields().ToDictionary(f => (int)f.GetValue(null), f => f.Name);
            var seedPath = typeof(AppHost).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "Seed").Value;
            _seed = JsonDocument.Parse(File.ReadAllText(seedPath)).RootElement;

            Bridge = new NativeBridge();
            Bridge.RegisterServices();

            _receiver = new Receiver(this);
            var filter = new IntentFilter();
            foreach (var action in new[] { "navigation", "command", "analytics" }) filter.AddAction(action);
            Application.Context.RegisterReceiver(_receiver, filter, ReceiverFlags.NotExported);
            Snackbar.Shown += OnSnackbar;
            Application.ActivityStarted += OnActivityStarted;
        }

        public INativeBridge Bridge { get; }

        /// <summary>
        /// Points the app at the API stand-in (host:port) as the custom API and identity server,
        /// as the Cloud Settings screen writes them, and at its business search.
        /// </summary>
        public void UseApi(string api)
        {
            Settings.SetInt("environmentId", 19);
            Settings.SetString("connectApiCustomUrl", api);
            Settings.SetString("connectApiUrl", api);
            Settings.SetInt("identityServerId", 25);
            Settings.SetString("identityServerCustomUrl", api);
            Settings.SetString("identityServerUrl", api);
            Settings.SetString("yelpApiUrl", api);
            Settings.SetString("yelpApiKey", "stand-in-key");
        }

        public IUserSettings Settings => Ioc.Container.Resolve<IUserSettings>();

        public SimulatedBluetoothLE Radio => (SimulatedBluetoothLE)Ioc.Container.Resolve<IBluetoothLE>();

        /// <summary>
        /// The screen on top, or null.
        /// </summary>
        public Fragment Top { get { lock (_screens) return _screens.LastOrDefault()?.Fragment; } }

        /// <summary>
        /// What happened since the last look: broadcasts, snackbars and activities started.
        /// </summary>
        public List<string> TakeEvents()
        {
            lock (_events)
            {
                var events = _events.ToList();
                _events.Clear();
                return events;
            }
        }

        /// <summary>
        /// Opens a screen by its class name, as the host app does through createScreen.
        /// </summary>
        public Fragment Open(string name, string extras = null) => Open(name, extras, null);

        /// <summary>
        /// Opens the privacy policy dialog over the top screen with the policy's version and link.
        /// </summary>
        public Fragment OpenPrivacyPolicy(string version, string uri)
        {
            var dialog = (Android.Support.V4.App.DialogFragment)Bridge.PrivacyPolicyCreateFragment();
            var extras = new Extras();
            extras.Put(Fabric.ViewModels.PrivacyPolicyViewModel.VersionKey, version);
            extras.Put(Fabric.ViewModels.PrivacyPolicyViewModel.UriKey, uri);
            dialog.Arguments = new Bundle();
            dialog.Arguments.PutString("extras", extras.ToJson());
            dialog.Show(TopScreen().Activity.SupportFragmentManager, "dialog");
            return dialog;
        }

        public void Back()
        {
            var top = TopScreen();
            Bridge.ViewModelBackPressed(top.Fragment);
        }

        /// <summary>
        /// Taps the index-th shown view with this id: a view, a link in a text, or a menu item.
        /// </summary>
        public void Tap(string id, int index = 0)
        {
            var item = TopScreen().Fragment.OptionsMenu.Items.FirstOrDefault(i => IdName(i.ItemId) == id);
            if (item != null)
            {
                TopScreen().Fragment.OnOptionsItemSelected(item);
                return;
            }
            // A view that does not take taps passes them on to the nearest parent that does.
            for (var view = Find(id, index); view != null; view = view.Parent as View)
            {
                if (view.PerformClick()) return;
            }
            throw new InvalidOperationException($"{id} did not take the tap");
        }

        public void Type(string id, string text) => ((TextView)Find(id)).Text = text;

        public void Select(string id, int position) => ((Spinner)Find(id)).SetSelection(position);

        /// <summary>
        /// Draws a stroke through the points on a view, as a finger does.
        /// </summary>
        public void Draw(string id, params (float X, float Y)[] points)
        {
            var view = Find(id);
            view.DispatchTouchEvent(MotionEvent.Obtain(MotionEventActions.Down, points[0].X, points[0].Y));
            foreach (var point in points.Skip(1)) view.DispatchTouchEvent(MotionEvent.Obtain(MotionEventActions.Move, point.X, point.Y));
            var last = points.Last();
            view.DispatchTouchEvent(MotionEvent.Obtain(MotionEventActions.Up, last.X, last.Y));
        }

        /// <summary>
        /// Calls a bridge member by name. A fragment argument is the top screen (or its dialog), a
        /// date is read as local time.
        /// </summary>
        public object Call(string member, params string[] args)
        {
            var property = typeof(INativeBridge).GetProperty(member);
            if (property != null) return property.GetValue(Bridge);
            var method = typeof(INativeBridge).GetMethods().FirstOrDefault(m => m.Name == member && m.GetParameters().Count(p => p.ParameterType != typeof(Fragment)) == args.Length)
                ?? throw new ArgumentException($"The bridge has no {member} taking {args.Length} values");
            var values = new Queue<string>(args);
            var parameters = method.GetParameters().Select(p => Convert(p.ParameterType, p.ParameterType == typeof(Fragment) ? null : values.Dequeue())).ToArray();
            return method.Invoke(Bridge, parameters);
        }

        /// <summary>
        /// Finds the index-th shown view with this id name on the top screen.
        /// </summary>
        public View Find(string id, int index = 0)
        {
            var matches = Shown(TopScreen().Activity.ContentView).Where(v => IdName(v.Id) == id).ToList();
            if (matches.Count <= index) throw new InvalidOperationException($"No shown view {id}" + (index > 0 ? $" #{index}" : ""));
            return matches[index];
        }

        /// <summary>
        /// Waits until the condition holds, polling while the app works on its own threads.
        /// </summary>
        public bool WaitFor(Func<bool> condition, int milliseconds = 15000)
        {
            var until = DateTime.UtcNow.AddMilliseconds(milliseconds);
            while (DateTime.UtcNow < until)
            {
                try
                {
                    if (condition()) return true;
                }
                catch (InvalidOperationException)
                {
                }
                Thread.Sleep(50);
            }
            return false;
        }

        /// <summary>
        /// The shown views of the top screen with an id, one a line: id (type) "text", and what
        /// is off about them.
        /// </summary>
        public string Render()
        {
            var screen = TopScreen(false);
            if (screen == null) return "(no screen)";
            var text = new StringBuilder($"== {screen.Name} ({string.Join(" > ", Names())})\n");
            lock (View.TreeLock) Render(screen.Activity.ContentView, 0, text);
            var menu = screen.Fragment.OptionsMenu.Items;
            if (menu.Any()) text.Append("menu: " + string.Join(", ", menu.Select(i => $"{IdName(i.ItemId)} [{i.Icon}]")) + "\n");
            return text.ToString();
        }

        public void Dispose()
        {
            Application.Context.UnregisterReceiver(_receiver);
            Snackbar.Shown -= OnSnackbar;
            Application.ActivityStarted -= OnActivityStarted;
            foreach (var screen in _screens.ToList()) Close(screen, false);
        }

        private Fragment Open(string name, string extras, OpenScreen presenter)
        {
            var activity = new AppCompatActivity();
            var init = new Fragment { Arguments = new Bundle() };
            if (extras != null) init.Arguments.PutString("extras", extras);
            var fragment = Bridge.CreateScreen(name, init);
            var screen = new OpenScreen { Name = name, Activity = activity, Fragment = fragment, Presenter = presenter };
            lock (_screens) _screens.Add(screen);
            activity.Finished += (sender, e) => Close(screen, true);
            activity.SupportFragmentManager.Add(fragment, "screen");
            return fragment;
        }

        /// <summary>
        /// Takes the screen away; the result it finished with goes back to the screen that
        /// presented it.
        /// </summary>
        private void Close(OpenScreen screen, bool handResultBack)
        {
            lock (_screens)
            {
                if (!_screens.Remove(screen)) return;
            }
            foreach (var fragment in screen.Activity.SupportFragmentManager.Fragments.Reverse()) screen.Activity.SupportFragmentManager.Remove(fragment);
            var result = screen.Activity.ResultData?.Extras;
            Log($"closed {screen.Name}" + (result == null ? "" : $": {result.GetString("extras")}"));
            if (handResultBack && result != null && screen.Presenter != null)
            {
                Bridge.InvokeViewModelScreenDismissed(screen.Presenter.Fragment, result.GetString("screen"), result.GetString("extras"));
            }
        }

        private void OnBroadcast(Intent intent)
        {
            var data = intent.Extras?.KeySet().ToDictionary(k => k, k => intent.Extras.GetString(k)) ?? new Dictionary<string, string>();
            Log($"{intent.Action}: {string.Join(", ", data.Select(d => $"{d.Key}={d.Value}"))}");
            if (intent.Action == "navigation" && data.GetValueOrDefault("action") == "present")
            {
                OpenScreen presenter;
                lock (_screens) presenter = _screens.LastOrDefault(s => Bridge.ViewModelGetId(s.Fragment) == data["viewModelId"]);
                try
                {
                    Open(data["screen"] + "Fragment", data["extras"], presenter);
                }
                catch (ApplicationException e)
                {
                    Log(e.Message);
                }
            }
            else if (intent.Action == "command" && data.GetValueOrDefault("action") == "signIn")
            {
                SignIn(data["pin"], data["viewModelId"]);
            }
            else if (intent.Action == "command" && data.GetValueOrDefault("action") == "sync")
            {
                Sync();
            }
        }

        /// <summary>
        /// Sends the unsent collections as the host app's synchronizer does (here it only counts
        /// them), marks them sent and tells the app that the sync is complete.
        /// </summary>
        private void Sync()
        {
            var xml = Bridge.GetUnsentSessionXml("example-host", Bridge.LibraryVersion, "Example host");
            Log($"sync: sending {xml.Split("<session ").Length - 1} sessions ({Encoding.UTF8.GetByteCount(xml)} bytes)");
            Bridge.SetSessionsSent();
            var complete = new Intent();
            complete.SetAction("com.mitato.mobile.net.Synchronizer.COMPLETE");
            Application.Context.SendBroadcast(complete);
        }

        /// <summary>
        /// Signs in the employee whose PIN this is (the server's employees), writing the session
        /// settings; a PIN it does not know makes the sign-in screen show its error.
        /// </summary>
        private void SignIn(string pin, string viewModelId)
        {
            var employee = _seed.GetProperty("employees").EnumerateArray().FirstOrDefault(e => e.TryGetProperty("pin", out var p) && p.GetString() == pin);
            if (employee.ValueKind == JsonValueKind.Undefined)
            {
                OpenScreen screen;
                lock (_screens) screen = _screens.LastOrDefault(s => Bridge.ViewModelGetId(s.Fragment) == viewModelId);
                Log("sign-in refused");
                Bridge.SignInFragmentShowError(screen.Fragment);
                return;
            }
            var settings = Settings;
            settings.SetGuid(UserSettingsKeys.SignedInEmployeeId, employee.GetProperty("id").GetGuid());
            settings.SetGuid(UserSettingsKeys.CloudServiceCompanyId, _seed.GetProperty("companyId").GetGuid());
            settings.SetString(UserSettingsKeys.InstallId, "example-host");
            settings.SetString(UserSettingsKeys.EmployeeName, employee.GetProperty("firstName").GetString() + " " + employee.GetProperty("lastName").GetString());
            settings.SetInt(UserSettingsKeys.EmployeeLanguage, employee.TryGetProperty("languageId", out var language) ? language.GetInt32() : 0);
            Log($"signed in as {settings.GetString(UserSettingsKeys.EmployeeName, null)}");
        }

        private void OnSnackbar(object sender, Snackbar snackbar) => Log($"snackbar: {snackbar.Text}");

        private void OnActivityStarted(object sender, Intent intent) => Log($"started activity: {intent}");

        private void Log(string line)
        {
            lock (_events) _events.Add(line);
        }

        private OpenScreen TopScreen(bool required = true)
        {
            lock (_screens) return _screens.LastOrDefault() ?? (required ? throw new InvalidOperationException("No screen is open") : null);
        }

        private IEnumerable<string> Names()
        {
            lock (_screens) return _screens.Select(s => s.Name).ToList();
        }

        private string IdName(int id) => _idNames.TryGetValue(id, out var name) ? name : null;

        private static IEnumerable<View> Shown(View view)
        {
            if (view.Visibility != ViewStates.Visible) yield break;
            yield return view;
            if (view is ViewGroup group)
                foreach (var child in group.Children)
                foreach (var shown in Shown(child))
                    yield return shown;
        }

        private void Render(View view, int depth, StringBuilder text)
        {
            if (view.Visibility != ViewStates.Visible) return;
            var name = IdName(view.Id);
            if (name != null)
            {
                text.Append(new string(' ', depth * 2)).Append(name).Append(" (").Append(view.GetType().Name).Append(')');
                if (view is TextView textView && textView.Text.Length > 0) text.Append(" \"").Append(textView.Text.Replace("\n", "\\n")).Append('"');
                if (view is ImageView image && image.Drawable != null) text.Append(" [").Append(image.Drawable).Append(']');
                if (view is Spinner spinner && spinner.Adapter?.Count > 0) text.Append(" \"").Append(spinner.Adapter.GetItem(spinner.SelectedItemPosition)).Append('"');
                if (!view.Enabled) text.Append(" disabled");
                text.Append('\n');
                depth++;
            }
            if (view is ViewGroup group)
                foreach (var child in group.Children) Render(child, depth, text);
        }

        private object Convert(Type type, string value)
        {
            if (type == typeof(Fragment))
            {
                var screen = TopScreen();
                return screen.Activity.SupportFragmentManager.Fragments.Last();
            }
            if (type == typeof(Java.Util.Date)) return new Java.Util.Date(new DateTimeOffset(DateTime.Parse(value, CultureInfo.InvariantCulture)).ToUnixTimeMilliseconds());
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private class OpenScreen
        {
            public string Name;
            public AppCompatActivity Activity;
            public Fragment Fragment;
            public OpenScreen Presenter;
        }

        private class Receiver : BroadcastReceiver
        {
            private readonly AppHost _host;

            public Receiver(AppHost host) { _host = host; }

            public override void OnReceive(Context context, Intent intent) => _host.OnBroadcast(intent);
        }
    }
}
