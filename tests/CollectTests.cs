/*
 * Tests collection from simulated job clocks end to end. A clock is added to the app's radio, and
 * job clock and keytab data are handed over through the host app's updater calls. The collect,
 * recollect, identify and move screens then run against it, and the stored sessions are later sent
 * or exported as XML. Several tests open their own Connector on the same radio afterwards to check
 * what collection left on the clock. The last test covers sessions moved out of a LiteDB store and
 * data pushed in by the synchronizer and migrator classes, using its own data directory.
 */
using System;
using System.Linq;
using BluetoothLE.Simulated;
using DryIoc;
using Fabric.JobClock;
using Fabric.JobClock.Commanding;
using Fabric.JobClock.Connecting;
using Fabric.Model.DataObjects;
using Fabric.Services;
using Fabric.Services.Data;
using Fabric.Services.Data.Session;
using Mobile.Shared;
using Mobile.Sync;
using Xunit;
using Application = Android.App.Application;

namespace Fabric.Tests
{
    /// <summary>
    /// Collecting from simulated job clocks, what was collected, and the job clock data the host
    /// app hands over.
    /// </summary>
    [Collection("App")]
    public class CollectTests
    {
        /// <summary>
        /// Keytab serial built from family code 1 and the button id bytes. Setup's touches and
        /// updater use it, and so do the XML and keytab checks; JobClockTests asserts the same
        /// conversion.
        /// </summary>
        private static readonly string Keytab = KeytabUtils.ConvertButtonIdToSerialNumber(1, new byte[] { 0xC3, 0xB2, 0xA1, 0, 0, 0 });
        private readonly ApiServer _server;

        public CollectTests(ApiServer server)
        {
            _server = server;
        }

        /// <summary>
        /// A clock in range with two touches in the last eight hours, assigned to Main St, and Alex's keytab, as the
        /// host app's updaters hand them over.
        /// </summary>
        private static SimulatedJobClock Setup(Host.AppHost app)
        {
            // The clock id, written as eight hex digits, is the serial the screens show and the
            // updater assigns below.
            var clock = app.Radio.AddClock(0x5A000001);
            // Both touches lie in the past, eight hours and five minutes ago, so a collection
            // yields exactly two records.
            clock.AddTouch(Keytab, DateTime.Now.AddHours(-8));
            clock.AddTouch(Keytab, DateTime.Now.AddMinutes(-5));
            // Each updater follows init, add, commit. The add arguments are a serial or keytab, a
            // timestamp, an id and a display name, in the host's order.
            app.Call("InitJobClocksUpdater");
            app.Call("JobClocksUpdaterAdd", "5A000001", "2026-01-01T00:00:00", ApiServer.MainSt.ToString(), "Main St Tower");
            app.Call("JobClocksUpdaterCommit");
            app.Call("InitKeytabSetUpdater");
            app.Call("KeytabSetUpdaterAdd", Keytab, "2026-01-01T00:00:00", ApiServer.Alex.ToString(), "Alex Doe");
            app.Call("KeytabSetUpdaterCommit");
            return clock;
        }

        [Fact]
        public void CollectReadsTheClockAndTheCollectionIsListedAndSent()
        {
            using var app = Apps.Start(_server, ApiServer.Alex);
            Setup(app);
            // The daylight saving window stored in settings starts three months from today and
            // lasts six months, in Unix milliseconds at UTC. The end of the test reads the forward
            // time back from the clock, so collection must have written it there.
            var forward = DateTime.Today.AddMonths(3);
            app.Settings.SetLong("daylightSavingsStart", new DateTimeOffset(forward, TimeSpan.Zero).ToUnixTimeMilliseconds());
            app.Settings.SetLong("daylightSavingsEnd", new DateTimeOffset(forward.AddMonths(6), TimeSpan.Zero).ToUnixTimeMilliseconds());
            app.Settings.SetInt("daylightSavingsFollowSettingValue", 1);
            app.Settings.SetInt("daylightSavingsDelta", 3600);

            app.Open("CollectFragment");
            Assert.Equal("All collections sent", app.Text("SyncTextView"));
            app.Tap("CollectButton");
            Assert.Equal("CollectingFragment", app.Top.GetType().Name);
            // Collection runs on CollectingFragment and returns to CollectFragment when done; the
            // longer wait allows for connecting and downloading.
            Assert.True(app.WaitFor(() => app.Top.GetType().Name == "CollectFragment" && app.Shows("DetailsButton"), 30000));
            Assert.Equal("Collected 2 time records from Main St Tower (5A000001)", app.Text("MessageTextView"));
            Assert.Equal("Battery is OK", app.Text("BatteryTextView"));
            // The new session stays unsent until the sync below, so the count goes from none to
            // one.
            Assert.Equal("1 collection to send", app.Text("SyncTextView"));

            app.Tap("DetailsButton");
            Assert.Equal("Main St Tower (5A000001)", app.Text("JobClockNameTextView"));
            Assert.Equal("2 time records", app.Text("RecordCountTextView"));
            Assert.Equal("Alex Doe", app.Text("TitleTextView"));
            app.Back();
            app.Open("CollectionListFragment");
            Assert.Equal("Main St Tower (5A000001)", app.Text("TitleTextView"));
            Assert.StartsWith("2 time records", app.Text("SubtitleTextView"));

            Assert.True((bool)app.Call("HasUnsentSessions"));
            // The export escapes the device name for XML and writes one entityID element per
            // record. Splitting on that element gives three parts, which means two matches.
            var xml = (string)app.Call("GetUnsentSessionXml", "Phone & co", "1.0", "Android 9");
            Assert.Contains("<serialNumber>5A000001</serialNumber>", xml);
            Assert.Contains("<name>Phone &amp; co</name>", xml);
            Assert.Equal(2, xml.Split("<entityID>" + Keytab + "</entityID>").Length - 1);
            app.Back();
            app.Tap("SyncButton");
            // After syncing and RemoveSyncedSessions no unsent session is left, yet the store
            // still holds exactly one session.
            Assert.True(app.WaitFor(() => app.Text("SyncTextView") == "All collections sent"));
            app.Call("RemoveSyncedSessions");
            Assert.False((bool)app.Call("HasUnsentSessions"));
            Assert.Single(Ioc.Container.Resolve<IDataService>().Session.Get());

            // Reconnecting straight to the clock shows what collection left behind: no uncollected
            // records, the stored daylight saving start, and a clock time within a minute of the
            // phone's.
            var connector = new Connector(app.Radio);
            connector.Connect().Wait();
            Assert.Empty(((GetDataResponse)connector.Invoke(new GetDataCommand()).Result).Records);
            var dst = (GetDaylightSavingsTimeResponse)connector.Invoke(new GetDaylightSavingsTimeCommand()).Result;
            Assert.Equal(forward, dst.ForwardTime);
            var time = ((AuthenticateResponse)connector.Invoke(new AuthenticateCommand()).Result).DateTime;
            Assert.True(Math.Abs((time - DateTime.Now).TotalMinutes) < 1);
            connector.Disconnect().Wait();
        }

        [Fact]
        public void CollectSaysWhyItCannotReadAClock()
        {
            using var app = Apps.Start(_server, ApiServer.Alex);
            // A short scan timeout makes the scan end with no clock found, since this test adds
            // none.
            app.Radio.ScanTimeoutOverride = 300;
            app.Open("CollectFragment");
            app.Tap("CollectButton");
            Assert.True(app.WaitFor(() => app.Text("MessageTextView") == "No JobClocks found"));

            // Without the override the scan keeps looking, so the collecting screen stays up until
            // Back cancels it and it closes with a cancel result.
            app.Radio.ScanTimeoutOverride = null;
            app.Tap("CollectButton");
            Assert.Equal("CollectingFragment", app.Top.GetType().Name);
            Assert.True(app.WaitFor(() => app.Text("StatusTextView").Length > 0));
            app.Back();
            Assert.True(app.WaitFor(() => app.Top.GetType().Name == "CollectFragment"));
            Assert.Contains(app.TakeEvents(), e => e.StartsWith("closed CollectingFragment") && e.Contains("cancel"));

            // With the radio off, or with the coarse location permission withdrawn, the tap fails
            // at once with an explaining message. The permission is restored right after the tap
            // so later tests keep it.
            app.Radio.IsOn = false;
            app.Tap("CollectButton");
            Assert.Equal("Turn on Bluetooth to connect to a JobClock", app.Text("MessageTextView"));
            app.Radio.IsOn = true;
            Application.GrantedPermissions.Remove("android.permission.ACCESS_COARSE_LOCATION");
            app.Tap("CollectButton");
            Application.GrantedPermissions.Add("android.permission.ACCESS_COARSE_LOCATION");
            Assert.Equal("Turn on the Location permission for this app to connect to a JobClock", app.Text("MessageTextView"));
        }

        [Fact]
        public void RecollectReadsTheChosenRangeAgain()
        {
            using var app = Apps.Start(_server, ApiServer.Alex);
            var clock = Setup(app);
            // Adds a third touch twenty days ago, then marks every touch collected, so a normal
            // collect would find none.
            clock.AddTouch(Keytab, DateTime.Today.AddDays(-20));
            var connector = new Connector(app.Radio);
            connector.Connect().Wait();
            connector.Invoke(new MarkDataCollectedCommand()).Wait();
            connector.Disconnect().Wait();

            app.Open("RecollectFragment");
            // Spinner item 1 covers the last thirty days, as the start of the message shows. That
            // reaches back past the twenty-day touch, so all three records come back.
            app.Select("DateRangeSpinner", 1);
            app.Tap("RecollectButton");
            Assert.True(app.WaitFor(() => app.Top.GetType().Name == "RecollectFragment" && app.Text("MessageTextView").Length > 0, 30000));
            Assert.StartsWith($"Collected 3 time records between {DateTime.Now.AddDays(-30):M/d/yyyy} ", app.Text("MessageTextView"));
            Assert.EndsWith(" from Main St Tower (5A000001)", app.Text("MessageTextView"));
            app.Tap("DetailsButton");
            Assert.Equal("3 time records", app.Text("RecordCountTextView"));
        }

        [Fact]
        public void IdentifyAndMoveReachTheClockAndTheHost()
        {
            using var app = Apps.Start(_server, ApiServer.Alex);
            Setup(app);
            app.Open("IdentifyFragment");
            app.Tap("IdentifyButton");
            Assert.True(app.WaitFor(() => app.Top.GetType().Name == "IdentifyFragment" && app.Text("MessageTextView").Length > 0, 30000));
            // Identify reads the nearby clock and names the location the updater assigned to it.
            Assert.Equal("JobClock 5A000001 is at Main St Tower", app.Text("MessageTextView"));
            Assert.Equal("Battery is OK", app.Text("BatteryTextView"));
            // The host reads the identified serial and shows the assign button through these
            // calls. Tapping assign then sends an assign command carrying that serial.
            Assert.Equal("5A000001", app.Call("IdentityFragmentGetJobClockSerial"));
            Assert.False(app.Shows("AssignButton"));
            app.Call("IdentityFragmentSetIsAssignVisible", "true");
            app.TakeEvents();
            app.Tap("AssignButton");
            Assert.Contains(app.TakeEvents(), e => e.StartsWith("command: action=assign") && e.Contains("jobClockSerial=5A000001"));
            app.Call("IdentityFragmentSetIdentityMessage", "Assigned to River Bridge");
            Assert.Equal("Assigned to River Bridge", app.Text("MessageTextView"));

            // The move screen steps through identify, assign, verify and confirm, each advanced
            // with its own Next button. Next before identifying does not reveal the assign
            // message.
            app.Open("MoveFragment");
            app.Tap("IdentifyNextButton");
            Assert.False(app.Shows("AssignMessageTextView"));
            app.Tap("IdentifyButton");
            Assert.True(app.WaitFor(() => app.Top.GetType().Name == "MoveFragment" && app.Text("IdentifyMessageTextView").Length > 0, 30000));
            app.Tap("IdentifyNextButton");
            Assert.Contains("5A000001", app.Text("AssignMessageTextView"));
            app.Tap("AssignNextButton");
            // The verify step shows today's date in long form.
            Assert.Equal(DateTime.Today.ToString("dddd, MMMM d, yyyy"), app.Text("VerifyDateTextView"));
            app.TakeEvents();
            app.Tap("VerifyNextButton");
            // Verifying sends the move command. The host answers through
            // MoveFragmentSetConfirmMessage, and Done returns to the identify screen.
            Assert.Contains(app.TakeEvents(), e => e.StartsWith("command: action=move"));
            app.Call("MoveFragmentSetConfirmMessage", "Moved to River Bridge");
            Assert.Equal("Moved to River Bridge", app.Text("ConfirmMessageTextView"));
            app.Tap("ConfirmDoneButton");
            Assert.Equal("IdentifyFragment", app.Top.GetType().Name);
        }

        [Fact]
        public void HandedOverSessionsJobClocksAndKeytabsAreKept()
        {
            // A fresh directory under the temp path is set as XDG_DATA_HOME and passed to the app,
            // so this test starts from files no other test touched.
            var data = System.IO.Path.Combine(System.IO.Path.GetTempPath(), $"fabric-app-{Guid.NewGuid():N}");
            System.IO.Directory.CreateDirectory(data);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
            var old = new Session { Id = Guid.NewGuid(), Serial = "5A000009", Timestamp = DateTime.Today.AddDays(-3), Records = new System.Collections.Generic.List<Fabric.Model.DataObjects.Record>() };
            // Writes a session to the LiteDB store before the app starts.
            new LiteDBJobClockSessionProvider().Add(old);

            using var app = Apps.Start(_server, ApiServer.Alex, data);
            var sessions = Ioc.Container.Resolve<IDataService>().Session;
            // Startup moved the session into the data service and removed the LiteDB file.
            Assert.Equal("5A000009", sessions.Get(old.Id).Serial);
            Assert.False(System.IO.File.Exists(new LiteDBJobClockSessionProvider().DatabasePath));

            var id = Guid.NewGuid().ToString();
            app.Call("InitSessionsMigrator");
            // Hands over one session with one record through the migrator calls. The detail screen
            // then shows one time record and Low as the battery status.
            app.Call("SessionsMigratorAddSession", id, "false", "2026-12-01T09:00:00", "2026-12-01T08:59:00", "5A000001", "2.5", "25", "3", "2");
            app.Call("SessionsMigratorAddRecord", id, "2026-12-01T07:00:00", Keytab);
            Assert.True((bool)app.Call("SessionsMigratorCommit"));
            app.Open("CollectionDetailFragment", Extras.Create("sessionId", id).ToJson());
            Assert.Equal("1 time record", app.Text("RecordCountTextView"));
            Assert.Equal("Low", app.Text("BatteryStatusTextView"));

            // No job clock is known yet in this data directory; the synchronizer's commit makes
            // one available.
            Assert.False((bool)app.Call("HasJobClockLE"));
            var clocks = new JobClocksSynchronizer();
            clocks.AddJobClock("5A000001", "2026-01-01T00:00:00", ApiServer.MainSt.ToString(), "Main St Tower");
            clocks.AddJobClock("52000002", "2026-01-01T00:00:00", ApiServer.MainSt.ToString(), "River Bridge");
            clocks.Commit();
            Assert.True((bool)app.Call("HasJobClockLE"));
            var keytabs = new KeytabsSynchronizer();
            keytabs.AddKeytab(Keytab, "2026-01-01T00:00:00", ApiServer.Maria.ToString(), "Maria Lopez");
            keytabs.Commit();
            var dataService = Ioc.Container.Resolve<IDataService>();
            Assert.Equal("Main St Tower", dataService.JobClock.Get("5A000001", DateTime.Today).LocationName);
            Assert.Equal("Maria Lopez", dataService.Keytab.Get(DateTime.Today)[Keytab]);
            // Committing a KeytabSetUpdater replaces the whole keytab set, so the keytab the
            // synchronizer stored is gone.
            var replaced = new KeytabSetUpdater();
            replaced.Add("0100000011223344", "2026-01-01T00:00:00", ApiServer.Alex.ToString(), "Alex Doe");
            replaced.Commit();
            Assert.False(dataService.Keytab.Get(DateTime.Today).ContainsKey(Keytab));

            // A LiteDB session written after startup is picked up by running the job clock session
            // migration directly.
            new LiteDBJobClockSessionProvider().Add(new Session { Id = Guid.NewGuid(), Serial = "5A000010", Records = new System.Collections.Generic.List<Fabric.Model.DataObjects.Record>() });
            DatabaseMigrator.MigrateJobClockSession(Ioc.Container.Resolve<ISqliteDb>());
            Assert.Contains(dataService.Session.Get(), s => s.Serial == "5A000010");
        }
    }
}
