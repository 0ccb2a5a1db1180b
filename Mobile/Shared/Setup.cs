/*
 * Fills a DryIoc container with the app's logger, local and web data services, job clock radio and
 * view models, then moves the old sessions into SQLite. Objects built right here (the database,
 * session service, updater, clock service and radio) go in through UseInstance, so every resolve
 * of those interfaces returns that same object. The rest go in through Register, so the container
 * builds them from their constructors when they are resolved. This must run before anything is
 * resolved from the container.
 */
using System;
using System.IO;
using BluetoothLE.Simulated;
using DryIoc;
using Fabric.BluetoothLE.Core.Contracts;
using Fabric.Core;
using Fabric.Services;
using Fabric.Services.Cache;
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
using Fabric.Services.EmployeeState;
using Fabric.Services.Interfaces;
using Fabric.Services.JobClock;
using Fabric.Services.Keytab;
using Fabric.Services.Schedule;
using Fabric.Services.Session;
using Fabric.Services.TimeCard;
using Fabric.Services.User;
using Fabric.Services.Yelp;
using Fabric.ViewModels;
using Mobile.Logging;
using Mobile.Sync;
using Splat;

namespace Mobile.Shared
{
	/// <summary>
	/// Registers what the platform setup leaves to the shared code: the logger, the data services
	/// over the local SQLite database and the web service, the job clock radio and every view
	/// model a screen resolves. The old LiteDB sessions are then moved into SQLite.
	/// </summary>
	public static class Setup
	{
		public static void RegisterServices(Container c, IUserSettings userSettings, INotificationService notificationService)
		{
			Ioc.Setup(c);
			// The logger goes to Splat's Locator, not to the DryIoc container, so code that looks
			// up ILogger through Splat finds this one instance.
			Locator.CurrentMutable.RegisterConstant(new Logger(), typeof(ILogger));

			// The Create option makes the local application data folder if it is missing, so the
			// database file can be opened on a fresh install. For a folder P, the file is
			// P/Fabric.db3.
			var db = new SqliteDb(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Fabric.db3"));
			c.UseInstance<ISqliteDb>(db);
			// The session service gets its own SqliteUserSessionProvider over this same db. That
			// provider is apart from the ILocalUserSessionProvider registered below, which the
			// container builds on its own.
			c.UseInstance<ISessionService>(new SessionService(userSettings, new SqliteUserSessionProvider(db)));
			c.UseInstance<IAsyncUpdate>(new AsyncUpdater());
			c.UseInstance<IDateTimeService>(new DateTimeService());
			// The radio is a SimulatedBluetoothLE instance. The example host casts the
			// IBluetoothLE it resolves back to this type, so registering another type here breaks
			// that cast.
			c.UseInstance<IBluetoothLE>(new SimulatedBluetoothLE());
			// Navigation comes from the Android project, so this shared setup depends on that
			// assembly.
			c.Register<Mobile.AndroidOS.INavigationService, Mobile.AndroidOS.Services.NavigationService>();
			c.Register<IApiUrlService, ApiUrlService>();
			c.Register<IAnalyticsService, AnalyticsService>();
			c.Register<ILocalizationService, LocalizationService>();

			// Local storage.
			c.Register<ILocalUserSessionProvider, SqliteUserSessionProvider>();
			c.Register<ILocalJobClockProvider, SqliteLocalJobClockProvider>();
			c.Register<ILocalJobClockSessionProvider, SqliteJobClockSessionProvider>();
			c.Register<ILocalKeyTabProvider, SqliteKeyTabProvider>();
			c.Register<ILocalScheduleProvider, SqliteScheduleProvider>();
			c.Register<ILocalTimeCardProvider, SqliteDbTimeCardProvider>();

			// The web service.
			c.Register<IRemoteTimeCardProvider, RemoteTimeCardProvider>();
			c.Register<IRemoteScheduleProvider, RemoteScheduleProvider>();
			c.Register<IRemoteEmployeeStateProvider, RemoteEmployeeStateProvider>();
			c.Register<IRemotePrivacyPolicyProvider, RemotePrivacyPolicyProvider>();
			c.Register<IRemoteYelpProvider, RemoteYelpProvider>();
			c.Register<IApprovalRemoteDataProvider, ApprovalRemoteDataProvider>();
			c.Register<IEmployeeRemoteDataProvider, EmployeeRemoteDataProvider>();
			c.Register<ICostCodeRemoteDataProvider, CostCodeRemoteDataProvider>();
			c.Register<IPunchRemoteDataProvider, PunchRemoteDataProvider>();

			// The data services.
			c.Register<ITimeCardService, TimeCardDataService>();
			c.Register<IJobClockService, JobClockService>();
			c.Register<IEmployeeStateDataService, EmployeeStateDataService>();
			c.Register<IJobClockSessionService, JobClockSessionService>();
			c.Register<IKeyTabService, KeyTabService>();
			c.Register<IYelpService, YelpService>();
			c.Register<IScheduleService, ScheduleService>();
			c.Register<IApprovalDataService, ApprovalDataService>();
			c.Register<IEmployeeDataService, EmployeeDataService>();
			c.Register<ICostCodeDataService, CostCodeDataService>();
			c.Register<IPunchDataService, PunchDataService>();
			c.Register<IDataService, DataService>();

			// The view models, resolved by type when their screen is created.
			c.Register<ApprovalDetailViewModel, ApprovalDetailViewModel>();
			c.Register<ApprovalSignatureViewModel, ApprovalSignatureViewModel>();
			c.Register<ApprovalSummaryViewModel, ApprovalSummaryViewModel>();
			c.Register<CloudSettingsViewModel, CloudSettingsViewModel>();
			c.Register<CollectViewModel, CollectViewModel>();
			c.Register<CollectingViewModel, CollectingViewModel>();
			c.Register<CollectionDetailViewModel, CollectionDetailViewModel>();
			c.Register<CollectionListViewModel, CollectionListViewModel>();
			c.Register<ExampleViewModel, ExampleViewModel>();
			c.Register<ExampleListViewModel, ExampleListViewModel>();
			c.Register<IdentifyViewModel, IdentifyViewModel>();
			c.Register<IdentifyingViewModel, IdentifyingViewModel>();
			c.Register<MoveViewModel, MoveViewModel>();
			c.Register<PrivacyPolicyViewModel, PrivacyPolicyViewModel>();
			c.Register<RecollectViewModel, RecollectViewModel>();
			c.Register<ScheduleViewModel, ScheduleViewModel>();
			c.Register<ShiftDetailsViewModel, ShiftDetailsViewModel>();
			c.Register<SignInViewModel, SignInViewModel>();
			c.Register<SiteHubNearbyViewModel, SiteHubNearbyViewModel>();
			c.Register<TimeCardViewModel, TimeCardViewModel>();
			c.Register<TimeCardGuideViewModel, TimeCardGuideViewModel>();
			c.Register<TimeClockViewModel, TimeClockViewModel>();
			c.Register<WelcomeViewModel, WelcomeViewModel>();

			// This runs after every registration, so the migration starts with the whole container
			// in place.
			JobClockSessionHelper.MigrateLiteDBtoSqlite();
		}
	}
}
