/*
 * Drives the app through Apps.Start, which returns a host that opens screens by name, taps and
 * types into views by id, reads settings, and collects the events the host records, such as
 * commands sent to the host app, snackbars and started activities. Each test starts its own app
 * against the shared ApiServer, sometimes with an employee passed in, and disposes it at the end.
 * The xUnit collection runs these classes one after another. That matters because tests flip
 * static switches such as Application.NetworkConnected, which the next test would otherwise see.
 */
using System;
using Fabric.Services;
using Xunit;
using Application = Android.App.Application;

namespace Fabric.Tests
{
    /// <summary>
    /// The app as the host app starts it: its screens, the bridge and the host's routing.
    /// </summary>
    [Collection("App")]
    public class AppTests
    {
        private readonly ApiServer _server;

        /// <summary>
        /// xUnit injects the collection's ApiServer fixture, so every test in the collection talks
        /// to the same server instance.
        /// </summary>
        public AppTests(ApiServer server)
        {
            _server = server;
        }

        [Fact]
        public void EveryScreenAndBothDialogsInflateFilledByTheirViewModels()
        {
            using var app = Apps.Start(_server, ApiServer.Alex);
            // Shortens any Bluetooth scan a screen may start, since this test adds no clock to the
            // radio.
            app.Radio.ScanTimeoutOverride = 100;
            // Extras for the detail screen: a seven-day range from six days ago through today, and
            // the employee whose approvals it shows.
            var range = Extras.Create("StartDateArg", DateTime.Today.AddDays(-6));
            range.Put("EndDateArg", DateTime.Today);
            range.Put("EmployeeIdArg", ApiServer.Alex);
            var screens = new[]
            {
                "ApprovalSummaryFragment", "CloudSettingsFragment", "CollectFragment", "CollectionListFragment",
                "IdentifyFragment", "MoveFragment", "RecollectFragment", "ScheduleFragment", "WelcomeFragment", "SignInFragment",
                "SiteHubNearbyFragment", "TimeCardFragment", "TimeClockFragment", "ShiftDetailsFragment", "ApprovalSignatureFragment",
                "TimeCardGuideFragment", "CollectingFragment", "IdentifyingFragment"
            };

            // Each listed name must resolve to a fragment and inflate a view. These are plain
            // class names, while the detail screen below is opened by its full type name with its
            // extras passed as JSON.
            foreach (var name in screens) Assert.NotNull(app.Open(name).View);
            Assert.NotNull(app.Open("Mobile.AndroidOS.Views.ApprovalDetailFragment", range.ToJson()).View);
            // The week text only fills once the view model has loaded from the server, so waiting
            // on it shows the extras reached the view model.
            Assert.True(app.WaitFor(() => app.Text("WeekText").Length > 0));
            // The privacy dialog opens through its own helper with a version and a link; the
            // Accept label confirms its layout inflated.
            Assert.NotNull(app.OpenPrivacyPolicy("2026.1", "https://127.0.0.1/privacy").View);
            Assert.Equal("Accept", app.Text("AcceptButton"));
            // An unknown screen name must throw rather than yield a null screen.
            Assert.Throws<ApplicationException>(() => app.Open("NoSuchFragment"));
        }

        [Fact]
        public void SignInTakesThePinAndTheHostAnswersIt()
        {
            // No employee is passed here, so the stored employee id starts empty and only a
            // sign-in that the server accepts fills it.
            using var app = Apps.Start(_server);
            app.Open("SignInFragment");
            // No job clock has been handed over yet, so the job clock button is hidden. After the
            // updater calls below, the same button is tapped and presents the job clock screen.
            Assert.False(app.Shows("JobClockButton"));
            foreach (var digit in "123") app.Tap("Button" + digit);
            // Each digit shows as one bullet, so three taps give three bullets.
            Assert.Equal("•••", app.Text("PinTextView"));
            app.Tap("ClearImageButton");
            Assert.Equal("", app.Text("PinTextView"));

            foreach (var digit in "9999") app.Tap("Button" + digit);
            app.Tap("SignInImageButton");
            // A PIN the server rejects shows the error, clears the entry and stores no employee.
            // The hint only appears later, hence the wait.
            Assert.True(app.Shows("ErrorLayout"));
            Assert.Equal("", app.Text("PinTextView"));
            Assert.Equal(Guid.Empty, app.Settings.GetGuid("employeeGuid", Guid.Empty));
            Assert.True(app.WaitFor(() => app.Shows("HintTextView")));

            foreach (var digit in "3456") app.Tap("Button" + digit);
            app.Tap("SignInImageButton");
            // The accepted PIN stores that employee's id and also reaches the host app as a signIn
            // command that carries the PIN.
            Assert.Equal(ApiServer.Sam, app.Settings.GetGuid("employeeGuid", Guid.Empty));
            Assert.Contains(app.TakeEvents(), e => e.StartsWith("command: action=signIn") && e.Contains("pin=3456"));

            // Hands over one job clock through the same init, add and commit sequence the host
            // uses. The screen is reopened so it reads the new state.
            app.Call("InitJobClocksUpdater");
            app.Call("JobClocksUpdaterAdd", "62000001", "2026-01-01T00:00:00", ApiServer.MainSt.ToString(), "Main St Tower");
            app.Call("JobClocksUpdaterCommit");
            app.Open("SignInFragment");
            // Discards earlier events so the list taken below holds only what the two taps
            // produced.
            app.TakeEvents();
            app.Tap("HelpImageButton");
            app.Tap("JobClockButton");
            var events = app.TakeEvents();
            Assert.True(events.Presented("Help"));
            Assert.True(events.Presented("JobClock"));
        }

        [Fact]
        public void WelcomeAsksTheHostForSetupOnlyWhenOnline()
        {
            using var app = Apps.Start(_server, ApiServer.Alex);
            app.Open("WelcomeFragment");
            // While online, each button sends its setup command to the host instead of acting on
            // its own.
            app.Tap("ConnectButton");
            app.Tap("DesktopButton");
            var events = app.TakeEvents();
            Assert.Contains(events, e => e.StartsWith("command: action=COMMAND_SETUP_CONNECT"));
            Assert.Contains(events, e => e.StartsWith("command: action=COMMAND_SETUP_DESKTOP"));

            // Offline, the tap sends no command, and the events hold the message about needing an
            // internet connection.
            Application.NetworkConnected = false;
            app.Tap("ConnectButton");
            events = app.TakeEvents();
            Assert.DoesNotContain(events, e => e.StartsWith("command:"));
            Assert.Contains(events, e => e.Contains("requires an internet connection"));
        }

        [Fact]
        public void CloudSettingsPointTheAppAtTheChosenServers()
        {
            using var app = Apps.Start(_server, ApiServer.Alex);
            var settings = app.Settings;
            // Environment 0 is paired with an unreachable stored URL. The screen shows the URL
            // that belongs to the environment, not the stored one, and locks the field.
            settings.SetInt("environmentId", 0);
            settings.SetString("connectApiUrl", "127.0.0.1:1");
            settings.SetInt("identityServerId", 20);
            settings.SetString("identityServerUrl", "127.0.0.1:1");
            settings.SetString("connectApiCustomUrl", "");
            app.Open("CloudSettingsFragment");
            Assert.Equal("api.prod.example", app.Text("ConnectApiUrlEdit"));
            Assert.False(app.Find("ConnectApiUrlEdit").Enabled);

            app.Tap("StagingButton");
            // Leaving the screen saves the choice, so the settings are only checked after Back:
            // the environment name, the URL and environment id 1.
            app.Back();
            Assert.Equal("STAGE", settings.GetString("environmentName", null));
            Assert.Equal("api.staging.example", settings.GetString("connectApiUrl", null));
            Assert.Equal(1, settings.GetInt("environmentId", -1));
            app.Open("CloudSettingsFragment");

            app.Tap("CustomButton");
            Assert.True(app.Find("ConnectApiUrlEdit").Enabled);
            app.Type("ConnectApiUrlEdit", _server.Host);
            // Choosing the other identity server stores identityServerId 25 alongside the typed
            // host.
            app.Tap("IdentityServerOtherButton");
            app.Type("IdentityServerUrlEdit", _server.Host);
            // Typed hosts are saved without leaving the screen, so the test waits until both
            // stored hosts equal the server's host.
            Assert.True(app.WaitFor(() => settings.GetString("connectApiCustomUrl", null) == _server.Host && settings.GetString("identityServerUrl", null) == _server.Host));
            Assert.Equal(25, settings.GetInt("identityServerId", -1));
            app.Back();

            // Loading the summary shows the app now sends its requests to the custom host.
            app.Open("ApprovalSummaryFragment");
            Assert.True(app.WaitFor(() => app.Text("RegHoursTextView").Length > 0));
        }

        [Fact]
        public void PrivacyPolicyPromptsUntilTheNewVersionIsAccepted()
        {
            using var app = Apps.Start(_server, ApiServer.Alex);
            // Differing versions prompt and equal ones do not. With no network it never prompts,
            // even for differing versions.
            Assert.True((bool)app.Call("PrivacyPolicyShouldPrompt", "2026.2", "2026.1"));
            Assert.False((bool)app.Call("PrivacyPolicyShouldPrompt", "2026.1", "2026.1"));
            Application.NetworkConnected = false;
            Assert.False((bool)app.Call("PrivacyPolicyShouldPrompt", "2026.2", "2026.1"));
            Application.NetworkConnected = true;

            app.Open("TimeClockFragment");
            app.OpenPrivacyPolicy("2026.2", "https://127.0.0.1/privacy");
            app.TakeEvents();
            app.Tap("ViewButton");
            // The View button opens the policy link in another activity through a VIEW intent.
            Assert.Contains("started activity: android.intent.action.VIEW https://127.0.0.1/privacy", app.TakeEvents());
            app.Tap("AcceptButton");

            // Accepting closes the dialog, found by its "dialog" tag. The time clock screen stays
            // on top and no error snackbar appears.
            Assert.True(app.WaitFor(() => app.Top.FragmentManager.FindFragmentByTag("dialog") == null));
            Assert.Equal("TimeClockFragment", app.Top.GetType().Name);
            Assert.DoesNotContain(app.TakeEvents(), e => e.StartsWith("snackbar"));
            // Even with an empty second argument there is no prompt, so accepting must have stored
            // the accepted version.
            Assert.False((bool)app.Call("PrivacyPolicyShouldPrompt", "2026.2", ""));
        }
    }
}
