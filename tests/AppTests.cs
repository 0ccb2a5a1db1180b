using System;
using System.Linq;
using Fabric.Services;
using Xunit;

namespace Fabric.Tests
{
    /// <summary>
    /// The app as the host app starts it: its screens, the bridge and the host's routing.
    /// </summary>
    [Collection("App")]
    public class AppTests
    {
        private readonly ApiServer _server;

        public AppTests(ApiServer server)
        {
            _server = server;
        }

        [Fact]
        public void EveryScreenAndBothDialogsInflateFilledByTheirViewModels()
        {
            using var app = Apps.Start(_server, ApiServer.Alex);
            app.Radio.ScanTimeoutOverride = 100;
            app.Call("InitSessionsMigrator");
            var session = Guid.NewGuid().ToString();
            app.Call("SessionsMigratorAddSession", session, "false", "2026-12-01T09:00:00", "2026-12-01T09:00:00", "5A000001", "3.1", "25", "3", "2");
            app.Call("SessionsMigratorCommit");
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

            foreach (var name in screens)
            {
                Assert.NotNull(app.Open(name).View);
                Assert.True(app.Render().Contains("\""), name + "\n" + app.Render());
            }
            Assert.NotNull(app.Open("Mobile.AndroidOS.Views.ApprovalDetailFragment", range.ToJson()).View);
            Assert.True(app.WaitFor(() => app.Text("WeekText").Length > 0));
            Assert.NotNull(app.Open("CollectionDetailFragment", Extras.Create("sessionId", session).ToJson()).View);
            Assert.Equal("5A000001", app.Text("JobClockNameTextView"));
            Assert.NotNull(app.OpenPrivacyPolicy("2026.1", "https://127.0.0.1/privacy").View);
            Assert.Equal("Accept", app.Text("AcceptButton"));
            Assert.Throws<ApplicationException>(() => app.Open("NoSuchFragment"));
        }
    }
}
