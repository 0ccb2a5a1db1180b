/*
 * Drives the time clock and nearby-places screens, the bridge's localization calls and the debug
 * log. Each test starts its own AppHost against the shared API server. The tests find views by id,
 * call bridge methods by name and read the events the host recorded. Device state such as network,
 * location and permissions lives in static fields. Tests that change it restore it in finally
 * blocks, and Apps.Start sets the network back to connected, because the App collection runs these
 * tests one at a time over the same statics.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.Locations;
using Fabric.ViewModels;
using Xunit;
using Application = Android.App.Application;

namespace Fabric.Tests
{
    /// <summary>
    /// The time clock and site hub nearby screens as the host app drives them, the bridge's
    /// localization and the log level, on the device services of the Android stand-in.
    /// </summary>
    [Collection("App")]
    public class TimeClockTests
    {
        private readonly ApiServer _server;

        public TimeClockTests(ApiServer server)
        {
            _server = server;
        }

        /// <summary>
        /// Expected texts are built with en-US formats so they match what the screens render for
        /// this employee.
        /// </summary>
        private static readonly CultureInfo EnUs = CultureInfo.GetCultureInfo("en-US");

        /// <summary>
        /// Casts the top screen to a ReactiveUI view and reads its view model, so it throws unless
        /// the time clock is on top.
        /// </summary>
        private static ClockedInDetailState DetailState(Host.AppHost app) => ((TimeClockViewModel)((ReactiveUI.IViewFor)app.Top).ViewModel).ClockedInDetailState;

        [Fact]
        public void TimeClockShowsTheHostsStateAndRunsItsCommands()
        {
            // Disposing the host at the end of the test stops the app.
            using var app = Apps.Start(_server, ApiServer.Alex);
            app.Open("TimeClockFragment");
            Assert.Equal("Alex Doe", app.Text("EmployeeNameTextView"));
            // Before any clocked-in state arrives, Stop is disabled and the override button is
            // offered instead.
            Assert.False(app.Find("StopButtonTextView").Enabled);
            Assert.True(app.Shows("StopOverrideImageButton"));
            Assert.False(app.Shows("OthersClockedInStateLayout"));

            // Ninety minutes ago, so the elapsed text begins with 1h 30m.
            var clockedIn = DateTime.Now.AddMinutes(-90);
            // Bridge arguments are all strings: the flag, the start time in sortable s format,
            // then the location and cost code names.
            app.Call("TimeClockFragmentSetClockedInState", "true", clockedIn.ToString("s"), "Main St Tower", "Framing");
            app.Call("TimeClockFragmentSetSyncState", "true", "2026-12-01T08:30:00");
            // The three counts become the employees, locations and cost codes lines that are
            // checked below.
            app.Call("TimeClockFragmentSetClockedInStateForOthers", "3", "2", "1");
            Assert.Equal("Clocked In", app.Text("ClockStateTextView"));
            Assert.StartsWith("1h 30m", app.Text("ElapsedTimeTextView"));
            Assert.True(app.Find("StopButtonTextView").Enabled);
            Assert.False(app.Shows("StopOverrideImageButton"));
            // Drains earlier events so that the next assertion sees only what the tap produced.
            app.TakeEvents();
            app.Tap("StopButtonTextView");
            Assert.True(app.TakeEvents().Presented("ClockOut"));
            Assert.Equal("Time records are waiting to be sent. Sync now.", app.Text("SyncNeededTextView"));
            Assert.Equal("Last sync: " + new DateTime(2026, 12, 1, 8, 30, 0).ToString("G", EnUs), app.Text("SyncUpdatedTextView"));
            Assert.Equal("3 employees clocked in", app.Text("OthersClockedInStateTitle"));
            Assert.Equal("2 locations, 1 cost codes", app.Text("OthersClockedInStateSubtitle"));

            // The detail panel starts hidden and is only shown after TopLayout is tapped. WaitFor
            // polls because the state changes asynchronously.
            Assert.True(app.WaitFor(() => DetailState(app) == ClockedInDetailState.Hidden));
            app.Tap("TopLayout");
            Assert.True(app.WaitFor(() => DetailState(app) == ClockedInDetailState.Shown));
            Assert.Equal("Clocked in at " + clockedIn.ToString("t", EnUs), app.Text("StartTimeTextView"));
            Assert.Equal("Main St Tower", app.Text("LocTextView"));
            Assert.Equal("Framing", app.Text("CostCodeTextView"));
            // Clocking out hides the elapsed time and collapses the detail panel again.
            app.Call("TimeClockFragmentSetClockedInState", "false", DateTime.Now.ToString("s"), "", "");
            Assert.Equal("Clocked Out", app.Text("ClockStateTextView"));
            Assert.False(app.Shows("ElapsedTimeTextView"));
            Assert.True(app.WaitFor(() => DetailState(app) == ClockedInDetailState.Hidden));
            Assert.False(app.Shows("LocTextView"));

            app.TakeEvents();
            app.Tap("menuSync");
            app.Tap("menuGps");
            // The network is turned off before Go is tapped, which makes Go report Clock In
            // Offline. It stays off until the next Apps.Start resets it.
            Application.NetworkConnected = false;
            app.Tap("StopOverrideImageButton");
            app.Tap("GoButtonTextView");
            app.Tap("OthersClockedInStateImageButton");
            var events = app.TakeEvents();
            Assert.Contains(events, e => e.StartsWith("command: action=sync"));
            Assert.Contains("analytics: event=Time Clock Screen, property=Override Button, value=Clock Out", events);
            Assert.Contains("analytics: event=Time Clock Screen, property=Go Button, value=Clock In Offline", events);
            Assert.Contains("analytics: event=Time Clock Screen, property=Others Clocked In Button, value=Tap", events);
            // The override tap presents ClockOut with override set, unlike the plain Stop tap
            // earlier.
            Assert.True(events.Presented("ClockOut", "{\"override\":true}"));
            Assert.True(events.Presented("ClockIn"));
            Assert.True(events.Presented("ClockedInList"));
            Assert.True(events.Presented("CurrentPosition"));
        }

        [Fact]
        public void GpsIconFollowsThePositionService()
        {
            using var app = Apps.Start(_server, ApiServer.Alex);
            // Picks the single rendered line starting with menu:. Single throws if there is no
            // such line or more than one.
            string Icon() => app.Render().Split('\n').Single(l => l.StartsWith("menu:"));
            app.Open("TimeClockFragment");
            Assert.Contains("menuGps [ic_gps_not_fixed_24p]", Icon());
            // Once a position is reported, the icon switches from not fixed to fixed.
            LocationManager.SetLocation(39.80, -89.65, 5);
            Assert.True(app.WaitFor(() => Icon().Contains("menuGps [ic_gps_fixed_24p]")));
            Application.LocationEnabled = false;
            try
            {
                Assert.True(app.WaitFor(() => Icon().Contains("menuGps [ic_gps_off_24p]")));
            }
            finally
            {
                // Restored in finally so that a failed wait does not leave location off for later
                // tests.
                Application.LocationEnabled = true;
            }
            Assert.True(app.WaitFor(() => Icon().Contains("menuGps [ic_gps_fixed_24p]")));
            // Removing both location permissions must turn the icon off, just as disabling
            // location does.
            Application.GrantedPermissions.Remove("android.permission.ACCESS_FINE_LOCATION");
            Application.GrantedPermissions.Remove("android.permission.ACCESS_COARSE_LOCATION");
            try
            {
                Assert.True(app.WaitFor(() => Icon().Contains("menuGps [ic_gps_off_24p]")));
            }
            finally
            {
                Application.GrantedPermissions.Add("android.permission.ACCESS_FINE_LOCATION");
                Application.GrantedPermissions.Add("android.permission.ACCESS_COARSE_LOCATION");
            }
        }

        [Fact]
        public void SiteHubNearbyListsBusinessesNearThePlaceAndOpensTheirLinks()
        {
            using var app = Apps.Start(_server, ApiServer.Alex);
            app.Open("SiteHubNearbyFragment");
            // The place name and coordinates are passed as strings.
            app.Call("SiteHubNearbyFragmentSetPlace", "Main St Tower", "39.80", "-89.65");
            // Without a category chosen, the list first shows a result other than the restaurants.
            Assert.True(app.WaitFor(() => app.Text("TitleTextView") == "Memorial Medical Center"));
            app.Tap("RestaurantsButton");
            Assert.True(app.WaitFor(() => app.Text("TitleTextView") == "Capitol Grill"));
            Assert.Equal("Capitol Grill", app.Text("TitleTextView"));
            Assert.Equal("Main Street Diner", app.Text("TitleTextView", 1));
            // Only two restaurants come back, so there is no third title.
            Assert.False(app.Shows("TitleTextView", 2));
            Assert.Equal("212 reviews", app.Text("ReviewCountTextView", 1));
            Assert.Contains("RatingImageView (ImageView) [yp_stars_4_half]", app.Render());
            app.TakeEvents();
            app.Tap("TitleTextView", 1);
            // Tapping the second title starts a VIEW intent for that business's page.
            Assert.Contains("started activity: android.intent.action.VIEW https://127.0.0.1:5443/biz/main-street-diner", app.TakeEvents());

            // With a key the server does not accept, the list is replaced by the not-available
            // message.
            app.Settings.SetString("yelpApiKey", "wrong");
            app.Tap("RestaurantsButton");
            Assert.True(app.WaitFor(() => app.Shows("NotAvailableTextView")));
            Assert.Equal("Nearby places are not available", app.Text("NotAvailableTextView"));
            Assert.False(app.Shows("TitleTextView"));
        }

        [Fact]
        public void LocalizationGivesTextInTheEmployeesCulture()
        {
            using var app = Apps.Start(_server, ApiServer.Alex);
            Assert.Equal("Sync", app.Call("Localize", "Sync"));
            // Localize formats the placeholders with the extra arguments.
            Assert.Equal("Hello Alex", app.Call("Localize", "Hello {0}", "Alex"));
            Assert.Equal("2 of 5", app.Call("Localize", "{0} of {1}", "2", "5"));
            Assert.Equal("5 minutes ago", app.Call("DurationSinceTime", DateTime.Now.AddMinutes(-5).ToString("s")));
            // Text that does not parse as a date is returned unchanged.
            Assert.Equal("not a date", app.Call("DurationSinceTime", "not a date"));

            app.Settings.SetInt("employeeLanguage", 1);
            // The new language takes effect only after RecreateLocalization runs. The expectations
            // below are a Spanish long date and a day-first date.
            app.Call("RecreateLocalization");
            Assert.Equal("martes, 1 de diciembre de 2026", app.Call("FriendlyDate", "2026-12-01T08:30:00"));
            Assert.StartsWith("1/12/2026 8:30:00", (string)app.Call("PreciseTimeWithDate", "2026-12-01T08:30:00"));
        }

        [Fact]
        public void SetDebugLevelChangesWhatTheLogKeeps()
        {
            using var app = Apps.Start(_server, ApiServer.Alex);
            // The log file is read from LocalApplicationData. Log returns an empty string while
            // the file does not exist.
            var log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Log.txt");
            string Log() => File.Exists(log) ? File.ReadAllText(log) : "";
            app.Open("TimeClockFragment");
            app.Call("SetDebugLevel", "true");
            app.Call("TimeClockFragmentSetClockedInState", "true", "2026-12-01T08:30:00", "Main St Tower", "Framing");
            Assert.True(app.WaitFor(() => Log().Contains("TCFR:setCIS:True")));
            // While the debug level is off, the clock-out call must not be logged.
            app.Call("SetDebugLevel", "false");
            app.Call("TimeClockFragmentSetClockedInState", "false", "2026-12-01T16:30:00", "", "");
            app.Call("SetDebugLevel", "true");
            app.Call("TimeClockFragmentSetClockedInState", "true", "2026-12-01T17:30:00", "", "");
            // Splitting on the marker into three parts means exactly two occurrences, from the
            // first and the third call. The second call, made with debug off, adds none.
            Assert.True(app.WaitFor(() => Log().Split("TCFR:setCIS:True").Length == 3));
            Assert.DoesNotContain("TCFR:setCIS:False", Log());
        }
    }
}
