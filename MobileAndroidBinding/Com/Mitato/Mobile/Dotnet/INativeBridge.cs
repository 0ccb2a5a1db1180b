/*
 * Declares the .NET face of a Java interface so managed code can call Java members that report
 * build and clock flags, format dates and durations, localize strings, handle unsent sessions,
 * batch-load sessions, job clocks and keytab sets, and create or update Android support-library
 * fragments. Each member's Register attribute pairs a Java method name with its JNI type
 * descriptor, plus a connector that names a handler on INativeBridgeInvoker in the
 * Mobile.Android.Binding assembly. The runtime uses these strings to route each call to the
 * matching Java method. The interface has no bodies and no state, and nothing here enforces any
 * order between calls.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Interop;
using AndroidSupportFragment = Android.Support.V4.App.Fragment;

namespace Com.Mitato.Mobile.Dotnet
{
    /// <summary>
    /// Maps this interface to the Java type com/mitato/mobile/dotnet/INativeBridge, and names
    /// INativeBridgeInvoker as the type that wraps a Java object implementing it. The descriptor
    /// argument is empty because it applies to a type, not a method. If either name changes on one
    /// side without this string changing, the lookup fails at run time.
    /// </summary>
    [Register("com/mitato/mobile/dotnet/INativeBridge", "", "Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker")]
    public interface INativeBridge : IJavaObject, IDisposable, IJavaPeerable
    {
        /// <summary>
        /// Bound as a read-only property because the Java side is a getter with no arguments: "()Z"
        /// means no parameters and a Java boolean return, which comes through as bool.
        /// </summary>
        bool HasJobClockLE
        {
            [Register("hasJobClockLE", "()Z", "GetHasJobClockLEHandler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
            get;
        }
        /// <summary>
        /// getBuildType is "()Ljava/lang/String;": no parameters, java.lang.String return. It
        /// surfaces as the BuildType property rather than a method.
        /// </summary>
        string BuildType
        {
            [Register("getBuildType", "()Ljava/lang/String;", "GetGetBuildTypeHandler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
            get;
        }
        /// <summary>
        /// The descriptor "(Ljava/lang/String;)Ljava/lang/String;" must stay in step with the C#
        /// signature of one string in and one string out. Otherwise the registered name points at a
        /// Java method with a different shape.
        /// </summary>
        [Register("durationSinceTime", "(Ljava/lang/String;)Ljava/lang/String;", "GetDurationSinceTime_Ljava_lang_String_Handler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        string DurationSinceTime(string time);
        string LibraryVersion
        {
            [Register("getLibraryVersion", "()Ljava/lang/String;", "GetGetLibraryVersionHandler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
            get;
        }
        [Register("friendlyDate", "(Ljava/lang/String;)Ljava/lang/String;", "GetFriendlyDate_Ljava_lang_String_Handler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        string FriendlyDate(string date);
        [Register("preciseTimeWithDate", "(Ljava/lang/String;)Ljava/lang/String;", "GetPreciseTimeWithDate_Ljava_lang_String_Handler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        string PreciseTimeWithDate(string date);
        /// <summary>
        /// Two String parameters and a boolean return. Values reach Java by position, so username
        /// is the first Java argument and deviceType the second, whatever the Java side calls them.
        /// </summary>
        [Register("privacyPolicyShouldPrompt", "(Ljava/lang/String;Ljava/lang/String;)Z", "GetPrivacyPolicyShouldPrompt_Ljava_lang_String_Ljava_lang_String_Handler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        bool PrivacyPolicyShouldPrompt(string username, string deviceType);
        [Register("registerServices", "()V", "GetRegisterServicesHandler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        void RegisterServices();
        [Register("recreateLocalization", "()V", "GetRecreateLocalizationHandler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        void RecreateLocalization();
        /// <summary>
        /// The three localize overloads share one Java name and differ only in descriptor: one, two
        /// or three String parameters. Each overload also has its own connector handler name, which
        /// is how the runtime keeps them apart.
        /// </summary>
        [Register("localize", "(Ljava/lang/String;)Ljava/lang/String;", "GetLocalize_Ljava_lang_String_Handler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        string Localize(string stringId);
        [Register("localize", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "GetLocalize_Ljava_lang_String_Ljava_lang_String_Handler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        string Localize(string stringId, string param1);
        [Register("localize", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "GetLocalize_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        string Localize(string stringId, string param1, string param2);
        bool HasUnsentSessions
        {
            [Register("hasUnsentSessions", "()Z", "GetHasUnsentSessionsHandler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
            get;
        }
        /// <summary>
        /// Takes three strings in the order username, key, keytabSet and returns a single Java
        /// String.
        /// </summary>
        [Register("getUnsentSessionXml", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "GetGetUnsentSessionXml_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        string GetUnsentSessionXml(string username, string key, string keytabSet);
        [Register("removeSyncedSessions", "()V", "GetRemoveSyncedSessionsHandler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        void RemoveSyncedSessions();
        [Register("setSessionsSent", "()V", "GetSetSessionsSentHandler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        void SetSessionsSent();
        
        /// <summary>
        /// This and the next two members form one group: an init with no arguments, an add, and a
        /// commit. Nothing in this interface enforces calling them in that order.
        /// </summary>
        [Register("initSessionsMigrator", "()V", "GetInitSessionsMigratorHandler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        void InitSessionsMigrator();
        /// <summary>
        /// Worked example of the descriptor: Ljava/lang/String; Z Ljava/lang/String;
        /// Ljava/lang/String; Ljava/lang/String; D I I I, then V. That maps to string, bool,
        /// string, string, string, double, int, int, int and a void return, matching the nine C#
        /// parameters one for one. Reordering or retyping any parameter means this string must
        /// change with it.
        /// </summary>
        [Register("sessionsMigratorAddSession", "(Ljava/lang/String;ZLjava/lang/String;Ljava/lang/String;Ljava/lang/String;DIII)V", "GetSessionsMigratorAddSession_Ljava_lang_String_ZLjava_lang_String_Ljava_lang_String_Ljava_lang_String_DIIIHandler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        void SessionsMigratorAddSession(string sessionId, bool isSavedToWeb, string key, string userName, string keytabSet, double duration, int time, int mode, int model);
        [Register("sessionsMigratorAddRecord", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetSessionsMigratorAddRecord_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        void SessionsMigratorAddRecord(string sessionId, string jobId, string siteId);
        /// <summary>
        /// "()Z": this commit, unlike the job-clock and keytab-set commits, returns a boolean.
        /// </summary>
        [Register("sessionsMigratorCommit", "()Z", "GetSessionsMigratorCommitHandler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        bool SessionsMigratorCommit();
        
        [Register("initJobClocksUpdater", "()V", "GetInitJobClocksUpdaterHandler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        void InitJobClocksUpdater();
        /// <summary>
        /// Four String parameters and a void return. Callers supply number, reportCode, siteHub and
        /// serial in that position order.
        /// </summary>
        [Register("jobClocksUpdaterAdd", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetJobClocksUpdaterAdd_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        void JobClocksUpdaterAdd(string number, string reportCode, string siteHub, string serial);
        [Register("jobClocksUpdaterCommit", "()V", "GetJobClocksUpdaterCommitHandler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        void JobClocksUpdaterCommit();
        
        [Register("initKeytabSetUpdater", "()V", "GetInitKeytabSetUpdaterHandler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        void InitKeytabSetUpdater();
        /// <summary>
        /// Four String parameters again; lastUsedDate travels as a string, not as a java.util.Date.
        /// </summary>
        [Register("keytabSetUpdaterAdd", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetKeytabSetUpdaterAdd_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        void KeytabSetUpdaterAdd(string identifier, string hash, string lastUsedDate, string description);
        [Register("keytabSetUpdaterCommit", "()V", "GetKeytabSetUpdaterCommitHandler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        void KeytabSetUpdaterCommit();
        
        /// <summary>
        /// The return type is written in full while the parameter uses the AndroidSupportFragment
        /// alias; both name the same Android.Support.V4.App.Fragment type. The descriptor confirms
        /// it binds the v4 support Fragment, not android.app.Fragment.
        /// </summary>
        [Register("createScreen", "(Ljava/lang/String;Landroid/support/v4/app/Fragment;)Landroid/support/v4/app/Fragment;", "GetCreateScreen_Ljava_lang_String_Landroid_support_v4_app_Fragment_Handler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        Android.Support.V4.App.Fragment CreateScreen(string viewModelId, AndroidSupportFragment initParamsFragment);
        /// <summary>
        /// No parameters; the descriptor returns an android/support/v4/app/Fragment.
        /// </summary>
        [Register("privacyPolicyCreateFragment", "()Landroid/support/v4/app/Fragment;", "GetPrivacyPolicyCreateFragmentHandler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        Android.Support.V4.App.Fragment PrivacyPolicyCreateFragment();
        
        [Register("signInFragmentShowError", "(Landroid/support/v4/app/Fragment;)V", "GetSignInFragmentShowError_Landroid_support_v4_app_Fragment_Handler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        void SignInFragmentShowError(AndroidSupportFragment fragment);
        
        /// <summary>
        /// "(Landroid/support/v4/app/Fragment;Ljava/lang/String;DD)V" decodes as fragment, name
        /// string, two doubles (lat then lon) and void. Swapping lat and lon in a call would go
        /// unnoticed by the types.
        /// </summary>
        [Register("siteHubNearbyFragmentSetPlace", "(Landroid/support/v4/app/Fragment;Ljava/lang/String;DD)V", "GetSiteHubNearbyFragmentSetPlace_Landroid_support_v4_app_Fragment_Ljava_lang_String_DDHandler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        void SiteHubNearbyFragmentSetPlace(AndroidSupportFragment f, string name, double lat, double lon);
        
        [Register("viewModelBackPressed", "(Landroid/support/v4/app/Fragment;)V", "GetViewModelBackPressed_Landroid_support_v4_app_Fragment_Handler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        void ViewModelBackPressed(AndroidSupportFragment fragment);
        /// <summary>
        /// Takes a fragment and returns a Java String.
        /// </summary>
        [Register("viewModelGetId", "(Landroid/support/v4/app/Fragment;)Ljava/lang/String;", "GetViewModelGetId_Landroid_support_v4_app_Fragment_Handler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        string ViewModelGetId(AndroidSupportFragment fragment);
        
        /// <summary>
        /// Takes a fragment and two strings, screenId then result, with a void return.
        /// </summary>
        [Register("invokeViewModelScreenDismissed", "(Landroid/support/v4/app/Fragment;Ljava/lang/String;Ljava/lang/String;)V", "GetInvokeViewModelScreenDismissed_Landroid_support_v4_app_Fragment_Ljava_lang_String_Ljava_lang_String_Handler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        void InvokeViewModelScreenDismissed(AndroidSupportFragment screenFragment, string screenId, string result);
        
        /// <summary>
        /// "Z" marks the trailing parameter as a Java boolean, bound to vis.
        /// </summary>
        [Register("identityFragmentSetIsAssignVisible", "(Landroid/support/v4/app/Fragment;Z)V", "GetIdentityFragmentSetIsAssignVisible_Landroid_support_v4_app_Fragment_ZHandler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        void IdentityFragmentSetIsAssignVisible(AndroidSupportFragment f, bool vis);
        [Register("identityFragmentSetIdentityMessage", "(Landroid/support/v4/app/Fragment;Ljava/lang/String;)V", "GetIdentityFragmentSetIdentityMessage_Landroid_support_v4_app_Fragment_Ljava_lang_String_Handler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        void IdentityFragmentSetIdentityMessage(AndroidSupportFragment f, string message);
        [Register("identityFragmentGetJobClockSerial", "(Landroid/support/v4/app/Fragment;)Ljava/lang/String;", "GetIdentityFragmentGetJobClockSerial_Landroid_support_v4_app_Fragment_Handler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        string IdentityFragmentGetJobClockSerial(AndroidSupportFragment fragment);
        
        [Register("moveFragmentSetConfirmMessage", "(Landroid/support/v4/app/Fragment;Ljava/lang/String;)V", "GetMoveFragmentSetConfirmMessage_Landroid_support_v4_app_Fragment_Ljava_lang_String_Handler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        void MoveFragmentSetConfirmMessage(AndroidSupportFragment f, string text);
        
        /// <summary>
        /// The date parameter is a Java.Util.Date wrapping java.util.Date, not a .NET DateTime, so
        /// callers must build a Java date object to pass in.
        /// </summary>
        [Register("timeClockFragmentSetClockedInState", "(Landroid/support/v4/app/Fragment;ZLjava/util/Date;Ljava/lang/String;Ljava/lang/String;)V", "GetTimeClockFragmentSetClockedInState_Landroid_support_v4_app_Fragment_ZLjava_util_Date_Ljava_lang_String_Ljava_lang_String_Handler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        void TimeClockFragmentSetClockedInState(AndroidSupportFragment f, bool state, Java.Util.Date date, string content, string icon);
        [Register("timeClockFragmentSetSyncState", "(Landroid/support/v4/app/Fragment;ZLjava/util/Date;)V", "GetTimeClockFragmentSetSyncState_Landroid_support_v4_app_Fragment_ZLjava_util_Date_Handler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        void TimeClockFragmentSetSyncState(AndroidSupportFragment f, bool state, Java.Util.Date date);
        /// <summary>
        /// "III" means three Java ints: state, enabled and total are all int here, although the
        /// sibling setters take state as a boolean.
        /// </summary>
        [Register("timeClockFragmentSetClockedInStateForOthers", "(Landroid/support/v4/app/Fragment;III)V", "GetTimeClockFragmentSetClockedInStateForOthers_Landroid_support_v4_app_Fragment_IIIHandler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        void TimeClockFragmentSetClockedInStateForOthers(AndroidSupportFragment f, int state, int enabled, int total);
        
        /// <summary>
        /// "(Z)V": a single boolean in, nothing returned.
        /// </summary>
        [Register("setDebugLevel", "(Z)V", "GetSetDebugLevel_ZHandler:Com.Mitato.Mobile.Dotnet.INativeBridgeInvoker, Mobile.Android.Binding")]
        void SetDebugLevel(bool enable);
    }
}
