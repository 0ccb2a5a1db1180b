using System;
using Android.Runtime;
using Com.Mitato.Mobile.Dotnet;
using Mobile.AndroidOS.Views;
using Mobile.Shared.Logging;
using Mobile.Sync;
using AndroidSupportFragment = Android.Support.V4.App.Fragment;

namespace Mobile.AndroidOS
{
	/// <summary>
	/// What the Java host app calls on the .NET side: it registers the services, makes the screens
	/// and talks to them, formats text, and moves job clock data in and out. It keeps the current
	/// localization and the updaters between the calls that feed them.
	/// </summary>
	[Register("mobile.androidos.NativeBridge")]
	public class NativeBridge : Java.Lang.Object, INativeBridge
	{
		private Mobile.Services.LocalizationService _localization;
		private SessionsMigrator _sessionsMigrator;
		private JobClocksUpdater _jobClocksUpdater;
		private KeytabSetUpdater _keytabSetUpdater;

#if DEBUG
		public string BuildType => "Debug";
#else
		public string BuildType => "Release";
#endif

		public string LibraryVersion => SyncHelpers.GetLibraryVersion();

		public bool HasJobClockLE => SyncHelpers.HasJobClockLE();

		public bool HasUnsentSessions => SyncHelpers.HasUnsentSessions();

		public void RegisterServices()
		{
			Setup.RegisterServices();
			RecreateLocalization();
		}

		public void SetDebugLevel(bool enable) => LogHostAccess.SetDebugLevel(enable);

		#region Localization

		public void RecreateLocalization() => _localization = new Mobile.Services.LocalizationService();

		public string Localize(string stringId) => _localization.Localize(stringId);

		public string Localize(string stringId, string param1) => _localization.Localize(stringId, param1);

		public string Localize(string stringId, string param1, string param2) => _localization.Localize(stringId, param1, param2);

		public string DurationSinceTime(string time) => _localization.DurationSinceTime(time);

		public string FriendlyDate(string date) => _localization.FriendlyDate(date);

		public string PreciseTimeWithDate(string date) => _localization.PreciseTimeWithDate(date);

		#endregion

		#region Screens

		/// <summary>
		/// The new screen takes the arguments (extras and options) of the fragment the host made for
		/// them.
		/// </summary>
		public AndroidSupportFragment CreateScreen(string viewModelId, AndroidSupportFragment initParamsFragment)
		{
			var fragment = NativeViewFactory.CreateScreen(viewModelId, initParamsFragment);
			fragment.Arguments = initParamsFragment?.Arguments;
			return fragment;
		}

		public AndroidSupportFragment PrivacyPolicyCreateFragment() => NativeViewFactory.CreateDialog(nameof(PrivacyPolicyFragment));

		public bool PrivacyPolicyShouldPrompt(string username, string deviceType) => PrivacyPolicy.ShouldPrompt(username, deviceType);

		public string ViewModelGetId(AndroidSupportFragment fragment) => ((IBaseFragment)fragment).ViewModelId();

		public void ViewModelBackPressed(AndroidSupportFragment fragment) => ((IHostedFragment)fragment).BackPressed();

		public void InvokeViewModelScreenDismissed(AndroidSupportFragment screenFragment, string screenId, string result)
			=> ((IBaseFragment)screenFragment).ScreenDismissed(screenId, result);

		public void SignInFragmentShowError(AndroidSupportFragment fragment) => ((ISignInFragment)fragment).ShowError();

		public void SiteHubNearbyFragmentSetPlace(AndroidSupportFragment f, string name, double lat, double lon)
			=> ((ISiteHubNearbyFragment)f).SetPlace(name, lat, lon);

		public void IdentityFragmentSetIsAssignVisible(AndroidSupportFragment f, bool vis) => ((IIdentifyFragment)f).SetIsAssignVisible(vis);

		public void IdentityFragmentSetIdentityMessage(AndroidSupportFragment f, string message) => ((IIdentifyFragment)f).SetIdentifyMessage(message);

		public string IdentityFragmentGetJobClockSerial(AndroidSupportFragment fragment) => ((IIdentifyFragment)fragment).GetJobClockSerial();

		public void MoveFragmentSetConfirmMessage(AndroidSupportFragment f, string text) => ((IMoveFragment)f).SetConfirmMessage(text);

		public void TimeClockFragmentSetClockedInState(AndroidSupportFragment f, bool state, Java.Util.Date date, string content, string icon)
			=> ((ITimeClockFragment)f).SetClockedInState(state, date, content, icon);

		public void TimeClockFragmentSetSyncState(AndroidSupportFragment f, bool state, Java.Util.Date date)
			=> ((ITimeClockFragment)f).SetSyncState(state, date);

		public void TimeClockFragmentSetClockedInStateForOthers(AndroidSupportFragment f, int state, int enabled, int total)
			=> ((ITimeClockFragment)f).SetClockedInStateForOthers(state, enabled, total);

		#endregion

		#region Sync

		public string GetUnsentSessionXml(string username, string key, string keytabSet) => SyncHelpers.GetUnsentSessionXml(username, key, keytabSet);

		public void RemoveSyncedSessions() => SyncHelpers.RemoveSyncedSessions();

		public void SetSessionsSent() => SyncHelpers.SetSessionsSent();

		public void InitSessionsMigrator() => _sessionsMigrator = new SessionsMigrator();

		public void SessionsMigratorAddSession(string sessionId, bool isSavedToWeb, string key, string userName, string keytabSet, double duration, int time, int mode, int model)
			=> _sessionsMigrator.AddSession(sessionId, isSavedToWeb, key, userName, keytabSet, duration, time, mode, model);

		public void SessionsMigratorAddRecord(string sessionId, string jobId, string siteId) => _sessionsMigrator.AddRecord(sessionId, jobId, siteId);

		public bool SessionsMigratorCommit() => _sessionsMigrator.Commit();

		public void InitJobClocksUpdater() => _jobClocksUpdater = new JobClocksUpdater();

		public void JobClocksUpdaterAdd(string number, string reportCode, string siteHub, string serial) => _jobClocksUpdater.Add(number, reportCode, siteHub, serial);

		public void JobClocksUpdaterCommit() => _jobClocksUpdater.Commit();

		public void InitKeytabSetUpdater() => _keytabSetUpdater = new KeytabSetUpdater();

		public void KeytabSetUpdaterAdd(string identifier, string hash, string lastUsedDate, string description)
			=> _keytabSetUpdater.Add(identifier, hash, lastUsedDate, description);

		public void KeytabSetUpdaterCommit() => _keytabSetUpdater.Commit();

		#endregion
	}
}
