/*
 * Builds the data services by hand over a new SQLite file and the in-process API server, then
 * exercises them directly. Remote requests are checked to reach the server and read its data back,
 * and the schedule is checked to be kept locally between requests. Connection and token failures
 * are checked to come back as ServiceException, and the local stores are checked to return what
 * they were given. Start gives every service the same settings, database, sync updater and session
 * service. Run captures what a request delivers, so a test can assert on it as soon as Execute
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fabric.Model.DataObjects;
using Fabric.Services;
using Fabric.Services.Data;
using Fabric.Services.Data.Approval;
using Fabric.Services.Data.Cache;
using Fabric.Services.Data.CostCode;
using Fabric.Services.Data.Employee;
using Fabric.Services.Data.EmployeeState;
using Fabric.Services.Data.JobClock;
using Fabric.Services.Data.Keytab;
using Fabric.Services.Data.Punch;
using Fabric.Services.Data.Schedule;
using Fabric.Services.Data.Session;
using Fabric.Services.Data.TimeCard;
using Fabric.Services.Data.User;
using Fabric.Services.Data.Yelp;
using Fabric.Services.Interfaces;
using Fabric.Services.Utils;
using Xunit;

namespace Fabric.Tests
{
    /// <summary>
    /// One ApiServer is created for the class and shared by all of its tests. Each test still gets
    /// its own database through Start.
    /// </summary>
    public class ServicesTests : IClassFixture<ApiServer>
    {
        private readonly ApiServer _server;

        public ServicesTests(ApiServer server)
        {
            _server = server;
        }

        /// <summary>
        /// Holds the services the tests call, plus the database so a second SessionService can be
        /// built over the same file.
        /// </summary>
        private class App
        {
            public DataService Data;
            public EmployeeDataService Employees;
            public CostCodeDataService CostCodes;
            public PunchDataService Punch;
            public SqliteDb Db;
        }

        private static App Start(IUserSettings settings)
        {
            // A new file name on each call, so no test reads rows another test wrote.
            var db = new SqliteDb(TempFiles.Database());
            // A single updater is passed to every remote-backed service built here.
            var update = new SyncUpdater();
            var urls = new ApiUrlService(settings);
            var clock = new DateTimeService();
            // Sessions are read from and stored in the same database the other SQLite providers
            // use.
            var session = new SessionService(settings, new SqliteUserSessionProvider(db));
            return new App
            {
                Db = db,
                Data = new DataService(
                    new TimeCardDataService(new SqliteDbTimeCardProvider(db), new RemoteTimeCardProvider(urls, clock, session), update),
                    new JobClockService(new SqliteLocalJobClockProvider(db)),
                    new EmployeeStateDataService(new RemoteEmployeeStateProvider(urls, clock, session), update),
                    new JobClockSessionService(new SqliteJobClockSessionProvider(db)),
                    new KeyTabService(new SqliteKeyTabProvider(db)),
                    new RemotePrivacyPolicyProvider(urls, clock, session),
                    new YelpService(new RemoteYelpProvider(settings), update),
                    new ScheduleService(new RemoteScheduleProvider(urls, clock, session), new SqliteScheduleProvider(db), update),
                    new ApprovalDataService(new ApprovalRemoteDataProvider(urls, clock, session), update)),
                Employees = new EmployeeDataService(new EmployeeRemoteDataProvider(urls, clock, session), update),
                CostCodes = new CostCodeDataService(new CostCodeRemoteDataProvider(urls, clock, session), update),
                Punch = new PunchDataService(new PunchRemoteDataProvider(urls, clock, session), update)
            };
        }

        /// <summary>Every onNext of a request, and its error.</summary>
        private static (List<List<T>> Results, Exception Error) Run<T>(IRequest<T> request)
        {
            var results = new List<List<T>>();
            Exception error = null;
            // Each delivered sequence is copied with ToList at the time it arrives. Completion is
            // ignored, so a test can only tell success from an empty error.
            request.Execute(r => results.Add(r.ToList()), e => error = e, () => { });
            return (results, error);
        }

        [Fact]
        public void PunchBatchReachesTheServer()
        {
            var app = Start(_server.SignedIn(ApiServer.Alex));
            // (DayOfWeek + 6) % 7 counts the days since Monday: Sunday (0) gives 6, Monday (1)
            // gives 0 and Wednesday (3) gives 2.
            var monday = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
            var batch = new Fabric.Model.DataObjects.BatchRequest(monday.AddHours(7), ApiServer.Alex, ApiServer.MainSt);
            // From 07:00 this yields 07:00–09:59:59 for 3 hours, then 10:00–11:59:59 for 2 hours.
            batch.AddEntry(3, ApiServer.Framing);
            batch.AddEntry(2, ApiServer.Framing);

            Assert.Null(Run(app.Punch.Batch(batch)).Error);

            // Reads the second onNext of the time card request, which is expected to hold exactly
            // one card with the posted records.
            var card = Run(app.Data.TimeCard.Request(new[] { ApiServer.Alex }, monday, monday.AddDays(6), DayOfWeek.Monday)).Results[1].Single();
            // The 07:00–12:00 window picks out just the two batch entries.
            var punched = card.TimeRecords.Where(r => r.StartTime >= monday.AddHours(7) && r.StartTime < monday.AddHours(12));
            // Regular and overtime hours are summed and rounded, because each entry stops one
            // second early: 3 h minus 1 s is about 2.9997, which rounds to 3.
            Assert.Equal(new double?[] { 3, 2 }, punched.Select(r => r.Reg + r.OT1).Select(h => (double?)Math.Round(h.Value)));
        }

        [Fact]
        public void OnlineServicesAnswerFromTheServer()
        {
            var app = Start(_server.SignedIn(ApiServer.Alex));

            // Single asserts that these requests deliver exactly one onNext.
            var employees = Run(app.Employees.Get()).Results.Single();
            Assert.Equal(new[] { "Alex", "Maria" }, employees.Select(e => e.FirstName));
            var costCodes = Run(app.CostCodes.GetForLocation(ApiServer.MainSt)).Results.Single();
            Assert.Equal("Framing", Assert.Single(costCodes).Name);
            // Only the absence of an error is checked for the employee state.
            var state = Run(app.Data.EmployeeState.Request(ApiServer.Company, ApiServer.Alex, DateTime.Today.AddDays(-7)));
            Assert.Null(state.Error);

            var businesses = Run(app.Data.Yelp.Request("Restaurant", "Springfield", 39.7990, -89.6440)).Results.Single();
            Assert.Equal(new[] { "Main Street Diner", "Capitol Grill" }, businesses.Select(b => b.Name));
            // The businesses are expected nearest first.
            Assert.True(businesses[0].Distance < businesses[1].Distance);
            Assert.Equal(212, businesses[0].ReviewCount);
        }

        [Fact]
        public void ScheduleIsCachedPerEmployeeAndWeek()
        {
            var app = Start(_server.SignedIn(ApiServer.Alex));
            var monday = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
            var alex = new EmployeeV2 { Id = ApiServer.Alex };

            var first = Run(app.Data.Schedule.Request(new[] { alex }, monday, monday.AddDays(7), monday));
            var second = Run(app.Data.Schedule.Request(new[] { alex }, monday, monday.AddDays(7), monday));

            // The first request's first emission is empty, while the second request's first
            // emission already holds the schedule. The first request must therefore have stored
            // what it fetched.
            Assert.Empty(first.Results[0]);
            var schedule = Assert.Single(second.Results[0]);
            Assert.Equal(3, schedule.Shifts.Count);
            var friday = schedule.Shifts.Single(s => s.FromDate.DayOfWeek == DayOfWeek.Friday);
            Assert.Equal("Concreto", friday.CostCode.NameSpanish);
            Assert.Equal("2 River Rd", friday.Location.Address.AddressLine1);
            // Friday is Monday plus four days, with the shift starting at 09:00.
            Assert.Equal(monday.AddDays(4).AddHours(9), friday.FromDate);
        }

        [Fact]
        public void UnreachableServerAndRefusedTokenAreServiceExceptions()
        {
            var offline = _server.SignedIn(ApiServer.Alex);
            // Port 1 on loopback refuses the connection, so both the API call and the token call
            // fail.
            offline.SetString("connectApiUrl", "127.0.0.1:1");
            offline.SetString("identityServerUrl", "127.0.0.1:1");
            var app = Start(offline);
            var result = Run(app.Data.TimeCard.Request(new[] { ApiServer.Alex }, DateTime.Today, DateTime.Today, DayOfWeek.Monday));
            // Exactly one onNext arrives before the error.
            Assert.Single(result.Results);
            Assert.IsType<ServiceException>(result.Error);

            var inactive = Start(_server.SignedIn(ApiServer.Sam));
            // The same exception type is expected when signed in as Sam against the running
            // server.
            Assert.IsType<ServiceException>(Run(inactive.Data.Approval.CurrentPayPeriodSummary(ApiServer.Sam)).Error);
        }

        [Fact]
        public void LocalStoresKeepJobClocksSessionsKeytabsAndTheSessionCache()
        {
            var app = Start(_server.SignedIn(ApiServer.Alex));
            var issued = new DateTime(2026, 1, 1);
            app.Data.JobClock.Set(new[] { new Fabric.Model.DataObjects.JobClock { Serial = "6200ABCD", LocationId = ApiServer.MainSt, LocationName = "Main St Tower", Issued = issued } });
            // The stored clock list must now report that it holds a job clock.
            Assert.True(app.Data.JobClock.HasJobClockLE());
            Assert.Equal("Main St Tower", app.Data.JobClock.Get("6200ABCD", issued.AddDays(1)).LocationName);
            // A clock is found by serial only for dates after it was issued. Asking a day before
            // its issue date yields null.
            Assert.Null(app.Data.JobClock.Get("6200ABCD", issued.AddDays(-1)));

            var session = new Session { Id = Guid.NewGuid(), Timestamp = DateTime.Now.AddDays(-30), Serial = "6200ABCD", Records = new List<Fabric.Model.DataObjects.Record>() };
            app.Data.Session.Add(session);
            // SetSent marks the stored sessions as sent, which is what lets RemoveSynced delete
            // them.
            app.Data.Session.SetSent();
            Assert.True(app.Data.Session.Get(session.Id).IsSent);
            app.Data.Session.RemoveSynced();
            Assert.Empty(app.Data.Session.Get());

            app.Data.Keytab.Set(new Dictionary<string, KeytabSet>
            {
                ["a"] = new KeytabSet { EmployeeId = ApiServer.Alex, EmployeeName = "Alex Doe", Keytabs = new List<Keytab> { new Keytab { Serial = "0100000001", Issued = issued } } }
            });
            // Get flattens the sets into a map from keytab serial to employee name for keytabs
            // issued by the given date.
            Assert.Equal("Alex Doe", app.Data.Keytab.Get(issued)["0100000001"]);

            // A second SessionService over the same database exposes a persistent cache that
            // stores ints and Guid arrays.
            var cache = new SessionService(_server.SignedIn(ApiServer.Alex), new SqliteUserSessionProvider(app.Db)).CurrentSession.PersistentCache;
            cache.Put("week", 3);
            cache.Put("ids", new[] { ApiServer.Alex });
            Assert.Equal(3, cache.GetInt("week"));
            Assert.Equal(new[] { ApiServer.Alex }, cache.GetGuids("ids"));
        }
    }
}
