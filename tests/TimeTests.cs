/*
 * Runs the time card and schedule screens in an AppHost signed in as one employee. The time card's
 * records are first created on the server through Punch. Punch resolves the punch service from the
 * app's static container and blocks until the batch completes or fails, so the server holds the
 * records before a screen opens. Both tests belong to the App collection, which runs them one at a
 * time over that container and the static network flag.
 */
using System;
using System.Linq;
using System.Threading;
using DryIoc;
using Fabric.Extensions;
using Fabric.Services.Interfaces;
using Mobile.Shared;
using Xunit;
using Application = Android.App.Application;
using BatchRequest = Fabric.Model.DataObjects.BatchRequest;

namespace Fabric.Tests
{
    /// <summary>
    /// The time card and schedule screens on the signed-in employee's data from the API stand-in.
    /// </summary>
    [Collection("App")]
    public class TimeTests
    {
        private readonly ApiServer _server;

        public TimeTests(ApiServer server)
        {
            _server = server;
        }

        /// <summary>
        /// Posts the entries to the server through the app's punch service, as one batch.
        /// </summary>
        internal static void Punch(Guid employee, DateTime start, params int[] hours)
        {
            // Each hour count becomes one entry for the same location and cost code, laid back to
            // back from the start time.
            var batch = new BatchRequest(start, employee, ApiServer.MainSt);
            foreach (var h in hours) batch.AddEntry(h, ApiServer.Framing);
            // The onNext results are ignored. Either an error or completion releases the wait, and
            // the test fails after 10 seconds or on any error.
            var done = new ManualResetEventSlim();
            Exception error = null;
            Ioc.Container.Resolve<IPunchDataService>().Batch(batch).Execute(r => { }, e => { error = e; done.Set(); }, () => done.Set());
            Assert.True(done.Wait(10000));
            Assert.Null(error);
        }

        [Fact]
        public void TimeCardShowsPunchedWeeksCachedAndOffline()
        {
            using var app = Apps.Start(_server, ApiServer.Alex);
            app.Settings.SetLong("employeePermissions", 33554432L | 64L);
            // The Sunday that begins the week two weeks before this one.
            var weekStart = DateTime.Today.StartOfWeek(DayOfWeek.Sunday).AddDays(-14);
            // Monday's entries are 2 h and 3 h, and Tuesday gets two 1-hour batches, so the week
            // totals 7 hours.
            Punch(ApiServer.Alex, weekStart.AddDays(1).AddHours(7), 2, 3);
            Punch(ApiServer.Alex, weekStart.AddDays(2).AddHours(7), 1);
            Punch(ApiServer.Alex, weekStart.AddDays(2).AddHours(7), 1);

            app.Open("TimeCardFragment");
            Assert.True(app.Shows("FeatureTitleTextView"));
            // Taps through the feature pages until the intro title is gone.
            for (int page = 0; page < 4; page++) app.Tap("Button");
            Assert.False(app.Shows("FeatureTitleTextView"));
            Assert.True(app.WaitFor(() => app.Find("PrevButton").Enabled));
            // Two taps on Prev move back to the punched week.
            app.Tap("PrevButton");
            app.Tap("PrevButton");
            Assert.True(app.WaitFor(() => app.Text("RegHoursTextView") == "7h 0m"));
            // The first two words of the week label must be the week start in MMM d form.
            Assert.Equal(weekStart.ToString("MMM d"), app.Text("WeekText").Split(' ')[0] + " " + app.Text("WeekText").Split(' ')[1]);
            // 5h 0m matches the Monday batch of 2 plus 3 hours.
            Assert.Equal("5h 0m", app.Text("RightHoursTextView", 1));
            app.Tap("HeaderView", 1);
            Assert.False(app.Shows("LocationTextView"));
            // Tapping the total hours header toggles the location and cost code details.
            app.Tap("TotalHoursHeaderView");
            Assert.Equal("Main St Tower", app.Text("LocationTextView"));
            Assert.Equal("Framing", app.Text("CostCodeTextView"));
            app.Tap("TotalHoursHeaderView");
            Assert.False(app.Shows("LocationTextView"));
            app.Tap("NextButton");
            // After two taps on Next the current week is reached, where Next is hidden.
            app.Tap("NextButton");
            Assert.False(app.Shows("NextButton"));
            app.Tap("PrevButton");
            app.Tap("PrevButton");
            app.TakeEvents();
            app.Tap("EmployeeButton");
            Assert.True(app.TakeEvents().Presented("EmployeeChooser", "{\"SelectedGuids\":[\"" + ApiServer.Alex));
            // Dismissing the chooser with no employees selected must leave the screen usable
            // again.
            app.Bridge.InvokeViewModelScreenDismissed(app.Top, "EmployeeChooser", "{\"employeeIds\":[],\"employeeNames\":[]}");
            Assert.True(app.WaitFor(() => app.Find("PrevButton").Enabled));
            app.Back();

            // This 4-hour punch is made after the screen was closed, and the app is then taken
            // offline. The reopened card still shows the cached 7h rather than 11h.
            Punch(ApiServer.Alex, weekStart.AddDays(3).AddHours(7), 4);
            Application.NetworkConnected = false;
            app.Settings.SetString("connectApiUrl", "127.0.0.1:1");
            app.Open("TimeCardFragment");
            Assert.False(app.Shows("FeatureTitleTextView"));
            // TakeEvents drains the recorded events on every poll until the snackbar appears.
            Assert.True(app.WaitFor(() => app.TakeEvents().Contains("snackbar: Internet not available.")));
            Assert.Equal("7h 0m", app.Text("RegHoursTextView"));
        }

        [Fact]
        public void ScheduleShowsShiftsAndTheirDetailsGiveDirections()
        {
            using var app = Apps.Start(_server, ApiServer.Alex);
            // Switches the employee language, so day names come out abbreviated, such as vie for
            // Friday.
            app.Settings.SetInt("employeeLanguage", 1);
            app.Settings.SetLong("employeePermissions", 536870912L);
            app.Open("ScheduleFragment");
            Assert.True(app.WaitFor(() => app.Text("EmployeeNameText") == "Doe, Alex"));
            // Exactly three of the seven day rows have a shift.
            Assert.Equal(3, Enumerable.Range(0, 7).Count(i => app.Shows("LeftTextView", i)));
            var friday = Enumerable.Range(0, 3).Single(i => app.Text("LeftTextView", i).StartsWith("vie"));
            app.Tap("LeftTextView", friday);
            Assert.Equal("Concreto", app.Text("ScheduleCostCode"));
            Assert.Contains("River Bridge", app.Text("SchedulePlace"));
            app.TakeEvents();
            app.Tap("ClockInButton");
            app.Tap("EmployeeButton");
            // Tapping Clock In and Employee presents other screens through the host. Neither
            // changes the top fragment.
            Assert.Equal("ScheduleFragment", app.Top.GetType().Name);
            var events = app.TakeEvents();
            Assert.True(events.Presented("ClockIn", "{\"jobsiteName\":\"River Bridge\""));
            Assert.True(events.Presented("EmployeeChooser", "{\"returnEmployeeDetail\":true"));

            app.Tap("ShiftDetailsButton");
            Assert.Equal("ShiftDetailsFragment", app.Top.GetType().Name);
            Assert.Equal("River Bridge", app.Text("LocationNameTextView"));
            Assert.Equal("2 River Rd", app.Text("LocationAddressLineTextView"));
            app.Tap("LocationDirectionsButton");
            // Directions start a geo: VIEW intent whose query is the URL-encoded address.
            Assert.Contains(app.TakeEvents(), e => e.StartsWith("started activity: android.intent.action.VIEW geo:0,0?q=2%20River%20Rd%20"));
            app.Back();

            app.Tap("ReloadButton");
            // Reloading fetches the schedule again, and the employee name must reappear.
            Assert.True(app.WaitFor(() => app.Text("EmployeeNameText") == "Doe, Alex"));
        }
    }
}
