/*
 * Wraps a Java object that implements the bridge interface, so managed code can call each of its
 * methods through JNI, and supplies static n_ callbacks through which Java reaches a managed
 * implementation of the same interface. Outgoing calls share one per-instance global reference to
 * the object's runtime class. Each method ID is looked up against that class on first use and then
 * cached in its own id_ field. Each outgoing call turns managed strings into Java local
 * references, packs the arguments into a stack-allocated JValue array, makes the call and then
 * deletes the string references. Incoming callbacks go the other way: they wrap raw JNI handles
 * without taking ownership and turn results into new local references. The constructor must pass
 * Validate and build class_ref before any member is called, and Dispose releases that reference.
 */
using System;
using Android.Runtime;
using Java.Interop;


namespace Com.Mitato.Mobile.Dotnet {
	/// <summary>
	/// Managed wrapper around a Java object that implements
	/// com.mitato.mobile.dotnet.INativeBridge. Calls go out through JNI method IDs, and the
	/// static n_ handlers let Java call into a managed implementation. DoNotGenerateAcw stops a
	/// Java callable wrapper being generated for this invoker, because the Java side already has
	/// the interface.
	/// </summary>
	[Register("com/mitato/mobile/dotnet/INativeBridge", DoNotGenerateAcw=true)]
	internal class INativeBridgeInvoker : Java.Lang.Object, INativeBridge {
		/// <summary>
		/// Class reference for the interface itself, taken from _members and shared by all
		/// instances. Validate uses it for the instance-of check. Method lookups use the
		/// per-instance class_ref instead, which is the concrete class of the wrapped object.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Global reference to the runtime class of the wrapped Java object. The constructor
		/// creates it and Dispose releases and zeroes it. Every GetMethodID call below resolves
		/// against this value, so members are meant to be called only between construction and
		/// Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Cached marshalling delegate for the getBuildType callback. It stays null until the
		/// getter below first runs; after that, the static field keeps the one delegate reachable
		/// for the rest of the process.
		/// </summary>
		static Delegate cb_getBuildType;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate on the first call and returns the same instance on every later call.
		/// The cast to Func&lt;IntPtr, IntPtr, IntPtr&gt; fixes the native shape: JNI environment,
		/// receiver handle and a returned jstring handle.
		/// </summary>
		static Delegate GetGetBuildTypeHandler ()
		{
			if (cb_getBuildType == null)
				cb_getBuildType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBuildType);
			return cb_getBuildType;
		}

		/// <summary>
		/// Entry point when Java calls getBuildType on an object backed by managed code. The
		/// receiver handle belongs to the caller's JNI frame, so it is wrapped with DoNotTransfer.
		/// The managed string result becomes a fresh local jstring that JNI hands back to the Java
		/// caller.
		/// </summary>
		static IntPtr n_GetBuildType (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.BuildType);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getBuildType, zero until the first property read looks it up. Each invoker
		/// instance caches its own copy because the ID is resolved against that instance's
		/// class_ref.
		/// </summary>
		IntPtr id_getBuildType;
		/// <summary>
		/// Reads the build type by calling getBuildType with no arguments, signature
		/// "()Ljava/lang/String;". The returned jstring is a local reference. Passing
		/// TransferLocalRef lets GetString take ownership and release it after copying the
		/// characters into a managed string.
		/// </summary>
		public unsafe string BuildType {
			get {
				if (id_getBuildType == IntPtr.Zero)
					id_getBuildType = JNIEnv.GetMethodID (class_ref, "getBuildType", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getBuildType), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for the hasJobClockLE callback. It is created lazily and kept alive in
		/// the same way as the other cb_ fields.
		/// </summary>
		static Delegate cb_hasJobClockLE;
#pragma warning disable 0169
		/// <summary>
		/// The Func&lt;IntPtr, IntPtr, bool&gt; shape matches the "()Z" signature: nothing beyond
		/// the environment and the receiver goes in, and a jboolean comes out as a managed bool.
		/// </summary>
		static Delegate GetHasJobClockLEHandler ()
		{
			if (cb_hasJobClockLE == null)
				cb_hasJobClockLE = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_HasJobClockLE);
			return cb_hasJobClockLE;
		}

		/// <summary>
		/// Java-to-managed path for hasJobClockLE. The boolean result is returned as is, so unlike
		/// the string callbacks no JNI reference is created for the return value.
		/// </summary>
		static bool n_HasJobClockLE (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HasJobClockLE;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for hasJobClockLE, looked up on the first read of HasJobClockLE.
		/// </summary>
		IntPtr id_hasJobClockLE;
		/// <summary>
		/// Calls hasJobClockLE through CallBooleanMethod with no argument array, because the Java
		/// method takes no parameters. The primitive result needs no reference cleanup.
		/// </summary>
		public unsafe bool HasJobClockLE {
			get {
				if (id_hasJobClockLE == IntPtr.Zero)
					id_hasJobClockLE = JNIEnv.GetMethodID (class_ref, "hasJobClockLE", "()Z");
				return JNIEnv.CallBooleanMethod (Handle, id_hasJobClockLE);
			}
		}

		/// <summary>
		/// Cached delegate for the hasUnsentSessions callback, created on first request by the
		/// getter below.
		/// </summary>
		static Delegate cb_hasUnsentSessions;
#pragma warning disable 0169
		static Delegate GetHasUnsentSessionsHandler ()
		{
			if (cb_hasUnsentSessions == null)
				cb_hasUnsentSessions = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_HasUnsentSessions);
			return cb_hasUnsentSessions;
		}

		/// <summary>
		/// Handles a Java call to hasUnsentSessions by reading the HasUnsentSessions property of
		/// the managed implementation found behind native__this.
		/// </summary>
		static bool n_HasUnsentSessions (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HasUnsentSessions;
		}
#pragma warning restore 0169

		IntPtr id_hasUnsentSessions;
		/// <summary>
		/// Each read goes to Java again and nothing here stores the result, so two reads can differ
		/// if the Java side changed in between.
		/// </summary>
		public unsafe bool HasUnsentSessions {
			get {
				if (id_hasUnsentSessions == IntPtr.Zero)
					id_hasUnsentSessions = JNIEnv.GetMethodID (class_ref, "hasUnsentSessions", "()Z");
				return JNIEnv.CallBooleanMethod (Handle, id_hasUnsentSessions);
			}
		}

		/// <summary>
		/// Cached delegate for the getLibraryVersion callback.
		/// </summary>
		static Delegate cb_getLibraryVersion;
#pragma warning disable 0169
		static Delegate GetGetLibraryVersionHandler ()
		{
			if (cb_getLibraryVersion == null)
				cb_getLibraryVersion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLibraryVersion);
			return cb_getLibraryVersion;
		}

		/// <summary>
		/// Works like n_GetBuildType: it wraps the receiver without taking ownership and returns
		/// the managed version string to the Java caller as a new local jstring.
		/// </summary>
		static IntPtr n_GetLibraryVersion (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.LibraryVersion);
		}
#pragma warning restore 0169

		IntPtr id_getLibraryVersion;
		/// <summary>
		/// Reads getLibraryVersion with signature "()Ljava/lang/String;". GetString consumes the
		/// returned local reference through TransferLocalRef, so nothing is left to delete here.
		/// </summary>
		public unsafe string LibraryVersion {
			get {
				if (id_getLibraryVersion == IntPtr.Zero)
					id_getLibraryVersion = JNIEnv.GetMethodID (class_ref, "getLibraryVersion", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getLibraryVersion), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for createScreen. The long suffix encodes the JNI parameter list, so
		/// this member cannot clash with another method of the same Java name.
		/// </summary>
		static Delegate cb_createScreen_Ljava_lang_String_Landroid_support_v4_app_Fragment_;
#pragma warning disable 0169
		/// <summary>
		/// The delegate shape Func&lt;IntPtr, IntPtr, IntPtr, IntPtr, IntPtr&gt; stands for, in
		/// order: environment, receiver, the String handle, the Fragment handle and the returned
		/// Fragment handle.
		/// </summary>
		static Delegate GetCreateScreen_Ljava_lang_String_Landroid_support_v4_app_Fragment_Handler ()
		{
			if (cb_createScreen_Ljava_lang_String_Landroid_support_v4_app_Fragment_ == null)
				cb_createScreen_Ljava_lang_String_Landroid_support_v4_app_Fragment_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateScreen_Ljava_lang_String_Landroid_support_v4_app_Fragment_);
			return cb_createScreen_Ljava_lang_String_Landroid_support_v4_app_Fragment_;
		}

		/// <summary>
		/// Wraps both incoming arguments with DoNotTransfer because Java still owns them during the
		/// call. The string is copied into a managed string and the Fragment is mapped to its
		/// managed peer. The Fragment that the managed implementation returns is converted with
		/// ToLocalJniHandle, so Java receives a local reference it can use after the callback
		/// returns.
		/// </summary>
		static IntPtr n_CreateScreen_Ljava_lang_String_Landroid_support_v4_app_Fragment_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Android.Support.V4.App.Fragment p1 = global::Java.Lang.Object.GetObject<global::Android.Support.V4.App.Fragment> (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CreateScreen (p0, p1));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for createScreen, resolved with the two-argument signature that returns a
		/// Fragment.
		/// </summary>
		IntPtr id_createScreen_Ljava_lang_String_Landroid_support_v4_app_Fragment_;
		/// <summary>
		/// Calls createScreen(String, Fragment) on the wrapped object. Only the string needs a new
		/// JNI reference; the JValue constructor passes the Fragment through its existing handle.
		/// The result handle is wrapped with TransferLocalRef, so the returned managed Fragment
		/// owns that local reference.
		/// </summary>
		public unsafe global::Android.Support.V4.App.Fragment CreateScreen (string p0, global::Android.Support.V4.App.Fragment p1)
		{
			if (id_createScreen_Ljava_lang_String_Landroid_support_v4_app_Fragment_ == IntPtr.Zero)
				id_createScreen_Ljava_lang_String_Landroid_support_v4_app_Fragment_ = JNIEnv.GetMethodID (class_ref, "createScreen", "(Ljava/lang/String;Landroid/support/v4/app/Fragment;)Landroid/support/v4/app/Fragment;");
			// Local reference for the string argument. It must stay alive until CallObjectMethod
			// returns, and it is deleted right after.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Two slots in the order of the Java signature: index 0 holds the String and index 1
			// the Fragment. Swapping them would hand each value to the wrong Java parameter.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1);
			global::Android.Support.V4.App.Fragment __ret = global::Java.Lang.Object.GetObject<global::Android.Support.V4.App.Fragment> (JNIEnv.CallObjectMethod  (Handle, id_createScreen_Ljava_lang_String_Landroid_support_v4_app_Fragment_, __args), JniHandleOwnership.TransferLocalRef);
			// Freed only after the call has returned and the result has been wrapped, because the
			// Java method may read the string while it runs. Without this line, one local
			// reference per call would stay in the current JNI frame.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for the durationSinceTime callback.
		/// </summary>
		static Delegate cb_durationSinceTime_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetDurationSinceTime_Ljava_lang_String_Handler ()
		{
			if (cb_durationSinceTime_Ljava_lang_String_ == null)
				cb_durationSinceTime_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_DurationSinceTime_Ljava_lang_String_);
			return cb_durationSinceTime_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the incoming string argument, passes it to the managed DurationSinceTime and
		/// returns the result to Java as a new local jstring.
		/// </summary>
		static IntPtr n_DurationSinceTime_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.DurationSinceTime (p0));
		}
#pragma warning restore 0169

		IntPtr id_durationSinceTime_Ljava_lang_String_;
		/// <summary>
		/// Calls durationSinceTime(String) and returns its String result. It creates one local
		/// jstring for p0, makes the call and converts the result with TransferLocalRef, then
		/// deletes the p0 reference. The result is already copied into __ret before that deletion.
		/// </summary>
		public unsafe string DurationSinceTime (string p0)
		{
			if (id_durationSinceTime_Ljava_lang_String_ == IntPtr.Zero)
				id_durationSinceTime_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "durationSinceTime", "(Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			string __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_durationSinceTime_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for the friendlyDate callback.
		/// </summary>
		static Delegate cb_friendlyDate_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetFriendlyDate_Ljava_lang_String_Handler ()
		{
			if (cb_friendlyDate_Ljava_lang_String_ == null)
				cb_friendlyDate_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_FriendlyDate_Ljava_lang_String_);
			return cb_friendlyDate_Ljava_lang_String_;
		}

		/// <summary>
		/// Same shape as the durationSinceTime callback: one string goes in and one comes out, and
		/// no ownership is taken of the incoming reference.
		/// </summary>
		static IntPtr n_FriendlyDate_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.FriendlyDate (p0));
		}
#pragma warning restore 0169

		IntPtr id_friendlyDate_Ljava_lang_String_;
		/// <summary>
		/// Calls friendlyDate(String). One argument reference is created before the call and
		/// released after it, and GetString owns and releases the returned jstring.
		/// </summary>
		public unsafe string FriendlyDate (string p0)
		{
			if (id_friendlyDate_Ljava_lang_String_ == IntPtr.Zero)
				id_friendlyDate_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "friendlyDate", "(Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			string __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_friendlyDate_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for getUnsentSessionXml, which takes three String parameters.
		/// </summary>
		static Delegate cb_getUnsentSessionXml_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetUnsentSessionXml_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_getUnsentSessionXml_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_getUnsentSessionXml_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_GetUnsentSessionXml_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_getUnsentSessionXml_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Unpacks three jstring handles into managed strings in the order p0, p1, p2 and passes
		/// them by position to GetUnsentSessionXml. The XML string it returns goes back to Java as
		/// a new local reference.
		/// </summary>
		static IntPtr n_GetUnsentSessionXml_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.GetUnsentSessionXml (p0, p1, p2));
		}
#pragma warning restore 0169

		IntPtr id_getUnsentSessionXml_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		/// <summary>
		/// Calls getUnsentSessionXml with three String arguments. Three NewString calls are matched
		/// by three DeleteLocalRef calls after the call, so the frame holds no extra references
		/// once the method returns.
		/// </summary>
		public unsafe string GetUnsentSessionXml (string p0, string p1, string p2)
		{
			if (id_getUnsentSessionXml_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_getUnsentSessionXml_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getUnsentSessionXml", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			// The array size matches the three parameters in the signature string. If this count,
			// the indexes written below and the signature drift apart, JNI reads the wrong
			// arguments.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (native_p2);
			string __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getUnsentSessionXml_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for identityFragmentGetJobClockSerial.
		/// </summary>
		static Delegate cb_identityFragmentGetJobClockSerial_Landroid_support_v4_app_Fragment_;
#pragma warning disable 0169
		static Delegate GetIdentityFragmentGetJobClockSerial_Landroid_support_v4_app_Fragment_Handler ()
		{
			if (cb_identityFragmentGetJobClockSerial_Landroid_support_v4_app_Fragment_ == null)
				cb_identityFragmentGetJobClockSerial_Landroid_support_v4_app_Fragment_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_IdentityFragmentGetJobClockSerial_Landroid_support_v4_app_Fragment_);
			return cb_identityFragmentGetJobClockSerial_Landroid_support_v4_app_Fragment_;
		}

		/// <summary>
		/// Maps the incoming Fragment handle to its managed peer and returns the managed serial
		/// string to Java as a local jstring.
		/// </summary>
		static IntPtr n_IdentityFragmentGetJobClockSerial_Landroid_support_v4_app_Fragment_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Support.V4.App.Fragment p0 = global::Java.Lang.Object.GetObject<global::Android.Support.V4.App.Fragment> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.IdentityFragmentGetJobClockSerial (p0));
		}
#pragma warning restore 0169

		IntPtr id_identityFragmentGetJobClockSerial_Landroid_support_v4_app_Fragment_;
		/// <summary>
		/// Calls identityFragmentGetJobClockSerial(Fragment). With no string arguments there are no
		/// local references to clean up, so the result comes straight from GetString, which owns
		/// the returned jstring through TransferLocalRef.
		/// </summary>
		public unsafe string IdentityFragmentGetJobClockSerial (global::Android.Support.V4.App.Fragment p0)
		{
			if (id_identityFragmentGetJobClockSerial_Landroid_support_v4_app_Fragment_ == IntPtr.Zero)
				id_identityFragmentGetJobClockSerial_Landroid_support_v4_app_Fragment_ = JNIEnv.GetMethodID (class_ref, "identityFragmentGetJobClockSerial", "(Landroid/support/v4/app/Fragment;)Ljava/lang/String;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_identityFragmentGetJobClockSerial_Landroid_support_v4_app_Fragment_, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for identityFragmentSetIdentityMessage.
		/// </summary>
		static Delegate cb_identityFragmentSetIdentityMessage_Landroid_support_v4_app_Fragment_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetIdentityFragmentSetIdentityMessage_Landroid_support_v4_app_Fragment_Ljava_lang_String_Handler ()
		{
			if (cb_identityFragmentSetIdentityMessage_Landroid_support_v4_app_Fragment_Ljava_lang_String_ == null)
				cb_identityFragmentSetIdentityMessage_Landroid_support_v4_app_Fragment_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_IdentityFragmentSetIdentityMessage_Landroid_support_v4_app_Fragment_Ljava_lang_String_);
			return cb_identityFragmentSetIdentityMessage_Landroid_support_v4_app_Fragment_Ljava_lang_String_;
		}

		/// <summary>
		/// Void callback. It converts the Fragment and the message string and forwards both to the
		/// managed implementation; nothing goes back to Java.
		/// </summary>
		static void n_IdentityFragmentSetIdentityMessage_Landroid_support_v4_app_Fragment_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Support.V4.App.Fragment p0 = global::Java.Lang.Object.GetObject<global::Android.Support.V4.App.Fragment> (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.IdentityFragmentSetIdentityMessage (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_identityFragmentSetIdentityMessage_Landroid_support_v4_app_Fragment_Ljava_lang_String_;
		/// <summary>
		/// Calls identityFragmentSetIdentityMessage(Fragment, String). The signature ends in V, so
		/// CallVoidMethod is used. The Fragment at index 0 travels through its own handle; only the
		/// string at index 1 needs a reference that is created and then deleted.
		/// </summary>
		public unsafe void IdentityFragmentSetIdentityMessage (global::Android.Support.V4.App.Fragment p0, string p1)
		{
			if (id_identityFragmentSetIdentityMessage_Landroid_support_v4_app_Fragment_Ljava_lang_String_ == IntPtr.Zero)
				id_identityFragmentSetIdentityMessage_Landroid_support_v4_app_Fragment_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "identityFragmentSetIdentityMessage", "(Landroid/support/v4/app/Fragment;Ljava/lang/String;)V");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (native_p1);
			JNIEnv.CallVoidMethod  (Handle, id_identityFragmentSetIdentityMessage_Landroid_support_v4_app_Fragment_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// Cached delegate for identityFragmentSetIsAssignVisible. The trailing Z in the name is
		/// the JNI code for the boolean parameter.
		/// </summary>
		static Delegate cb_identityFragmentSetIsAssignVisible_Landroid_support_v4_app_Fragment_Z;
#pragma warning disable 0169
		static Delegate GetIdentityFragmentSetIsAssignVisible_Landroid_support_v4_app_Fragment_ZHandler ()
		{
			if (cb_identityFragmentSetIsAssignVisible_Landroid_support_v4_app_Fragment_Z == null)
				cb_identityFragmentSetIsAssignVisible_Landroid_support_v4_app_Fragment_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_IdentityFragmentSetIsAssignVisible_Landroid_support_v4_app_Fragment_Z);
			return cb_identityFragmentSetIsAssignVisible_Landroid_support_v4_app_Fragment_Z;
		}

		/// <summary>
		/// The bool arrives already converted, so only the Fragment handle needs mapping before the
		/// call is forwarded.
		/// </summary>
		static void n_IdentityFragmentSetIsAssignVisible_Landroid_support_v4_app_Fragment_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Support.V4.App.Fragment p0 = global::Java.Lang.Object.GetObject<global::Android.Support.V4.App.Fragment> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.IdentityFragmentSetIsAssignVisible (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_identityFragmentSetIsAssignVisible_Landroid_support_v4_app_Fragment_Z;
		/// <summary>
		/// Passes a Fragment and a bool. Both fit directly into JValue slots, so this call creates
		/// no JNI references and needs no cleanup.
		/// </summary>
		public unsafe void IdentityFragmentSetIsAssignVisible (global::Android.Support.V4.App.Fragment p0, bool p1)
		{
			if (id_identityFragmentSetIsAssignVisible_Landroid_support_v4_app_Fragment_Z == IntPtr.Zero)
				id_identityFragmentSetIsAssignVisible_Landroid_support_v4_app_Fragment_Z = JNIEnv.GetMethodID (class_ref, "identityFragmentSetIsAssignVisible", "(Landroid/support/v4/app/Fragment;Z)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod  (Handle, id_identityFragmentSetIsAssignVisible_Landroid_support_v4_app_Fragment_Z, __args);
		}

		/// <summary>
		/// Cached delegate for the initJobClocksUpdater callback.
		/// </summary>
		static Delegate cb_initJobClocksUpdater;
#pragma warning disable 0169
		static Delegate GetInitJobClocksUpdaterHandler ()
		{
			if (cb_initJobClocksUpdater == null)
				cb_initJobClocksUpdater = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_InitJobClocksUpdater);
			return cb_initJobClocksUpdater;
		}

		/// <summary>
		/// Forwards a no-argument Java call to InitJobClocksUpdater on the managed implementation.
		/// </summary>
		static void n_InitJobClocksUpdater (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.InitJobClocksUpdater ();
		}
#pragma warning restore 0169

		IntPtr id_initJobClocksUpdater;
		/// <summary>
		/// Calls initJobClocksUpdater with signature "()V" and no argument array. Whatever order
		/// initJobClocksUpdater, jobClocksUpdaterAdd and jobClocksUpdaterCommit need is set by the
		/// Java side; this wrapper enforces none.
		/// </summary>
		public unsafe void InitJobClocksUpdater ()
		{
			if (id_initJobClocksUpdater == IntPtr.Zero)
				id_initJobClocksUpdater = JNIEnv.GetMethodID (class_ref, "initJobClocksUpdater", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_initJobClocksUpdater);
		}

		/// <summary>
		/// Cached delegate for the initKeytabSetUpdater callback.
		/// </summary>
		static Delegate cb_initKeytabSetUpdater;
#pragma warning disable 0169
		static Delegate GetInitKeytabSetUpdaterHandler ()
		{
			if (cb_initKeytabSetUpdater == null)
				cb_initKeytabSetUpdater = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_InitKeytabSetUpdater);
			return cb_initKeytabSetUpdater;
		}

		/// <summary>
		/// Forwards a no-argument Java call to InitKeytabSetUpdater on the managed implementation.
		/// </summary>
		static void n_InitKeytabSetUpdater (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.InitKeytabSetUpdater ();
		}
#pragma warning restore 0169

		IntPtr id_initKeytabSetUpdater;
		/// <summary>
		/// Calls initKeytabSetUpdater with no arguments. Like the other no-argument void calls, it
		/// needs only the cached method ID and the object handle.
		/// </summary>
		public unsafe void InitKeytabSetUpdater ()
		{
			if (id_initKeytabSetUpdater == IntPtr.Zero)
				id_initKeytabSetUpdater = JNIEnv.GetMethodID (class_ref, "initKeytabSetUpdater", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_initKeytabSetUpdater);
		}

		/// <summary>
		/// Cached delegate for the initSessionsMigrator callback.
		/// </summary>
		static Delegate cb_initSessionsMigrator;
#pragma warning disable 0169
		static Delegate GetInitSessionsMigratorHandler ()
		{
			if (cb_initSessionsMigrator == null)
				cb_initSessionsMigrator = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_InitSessionsMigrator);
			return cb_initSessionsMigrator;
		}

		/// <summary>
		/// Forwards a no-argument Java call to InitSessionsMigrator on the managed implementation.
		/// </summary>
		static void n_InitSessionsMigrator (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.InitSessionsMigrator ();
		}
#pragma warning restore 0169

		IntPtr id_initSessionsMigrator;
		/// <summary>
		/// Calls initSessionsMigrator with signature "()V". Any sequence with the sessionsMigrator
		/// add and commit methods is left to the Java side.
		/// </summary>
		public unsafe void InitSessionsMigrator ()
		{
			if (id_initSessionsMigrator == IntPtr.Zero)
				id_initSessionsMigrator = JNIEnv.GetMethodID (class_ref, "initSessionsMigrator", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_initSessionsMigrator);
		}

		/// <summary>
		/// Cached delegate for invokeViewModelScreenDismissed.
		/// </summary>
		static Delegate cb_invokeViewModelScreenDismissed_Landroid_support_v4_app_Fragment_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetInvokeViewModelScreenDismissed_Landroid_support_v4_app_Fragment_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_invokeViewModelScreenDismissed_Landroid_support_v4_app_Fragment_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_invokeViewModelScreenDismissed_Landroid_support_v4_app_Fragment_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_InvokeViewModelScreenDismissed_Landroid_support_v4_app_Fragment_Ljava_lang_String_Ljava_lang_String_);
			return cb_invokeViewModelScreenDismissed_Landroid_support_v4_app_Fragment_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the Fragment and two strings in parameter order and passes them to
		/// InvokeViewModelScreenDismissed.
		/// </summary>
		static void n_InvokeViewModelScreenDismissed_Landroid_support_v4_app_Fragment_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Support.V4.App.Fragment p0 = global::Java.Lang.Object.GetObject<global::Android.Support.V4.App.Fragment> (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.InvokeViewModelScreenDismissed (p0, p1, p2);
		}
#pragma warning restore 0169

		IntPtr id_invokeViewModelScreenDismissed_Landroid_support_v4_app_Fragment_Ljava_lang_String_Ljava_lang_String_;
		/// <summary>
		/// Calls invokeViewModelScreenDismissed(Fragment, String, String). Index 0 carries the
		/// Fragment handle directly and indices 1 and 2 carry newly created jstrings. Only those
		/// two are deleted after the call.
		/// </summary>
		public unsafe void InvokeViewModelScreenDismissed (global::Android.Support.V4.App.Fragment p0, string p1, string p2)
		{
			if (id_invokeViewModelScreenDismissed_Landroid_support_v4_app_Fragment_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_invokeViewModelScreenDismissed_Landroid_support_v4_app_Fragment_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "invokeViewModelScreenDismissed", "(Landroid/support/v4/app/Fragment;Ljava/lang/String;Ljava/lang/String;)V");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (native_p2);
			JNIEnv.CallVoidMethod  (Handle, id_invokeViewModelScreenDismissed_Landroid_support_v4_app_Fragment_Ljava_lang_String_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
		}

		/// <summary>
		/// Cached delegate for jobClocksUpdaterAdd, which takes four String parameters.
		/// </summary>
		static Delegate cb_jobClocksUpdaterAdd_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetJobClocksUpdaterAdd_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_jobClocksUpdaterAdd_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_jobClocksUpdaterAdd_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_JobClocksUpdaterAdd_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_jobClocksUpdaterAdd_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Unpacks four string handles, p0 through p3, and forwards them in the same positions to
		/// JobClocksUpdaterAdd.
		/// </summary>
		static void n_JobClocksUpdaterAdd_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			__this.JobClocksUpdaterAdd (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		IntPtr id_jobClocksUpdaterAdd_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		/// <summary>
		/// Calls jobClocksUpdaterAdd with four String arguments. Four local references are created
		/// in order, passed at indices 0 to 3, and deleted after the call. Repeated calls in a loop
		/// therefore do not grow the frame, since each call frees its own four references.
		/// </summary>
		public unsafe void JobClocksUpdaterAdd (string p0, string p1, string p2, string p3)
		{
			if (id_jobClocksUpdaterAdd_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_jobClocksUpdaterAdd_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "jobClocksUpdaterAdd", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			JValue* __args = stackalloc JValue [4];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (native_p2);
			__args [3] = new JValue (native_p3);
			JNIEnv.CallVoidMethod  (Handle, id_jobClocksUpdaterAdd_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
			JNIEnv.DeleteLocalRef (native_p3);
		}

		/// <summary>
		/// Cached delegate for the jobClocksUpdaterCommit callback.
		/// </summary>
		static Delegate cb_jobClocksUpdaterCommit;
#pragma warning disable 0169
		static Delegate GetJobClocksUpdaterCommitHandler ()
		{
			if (cb_jobClocksUpdaterCommit == null)
				cb_jobClocksUpdaterCommit = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_JobClocksUpdaterCommit);
			return cb_jobClocksUpdaterCommit;
		}

		/// <summary>
		/// Forwards a no-argument Java call to JobClocksUpdaterCommit on the managed
		/// implementation.
		/// </summary>
		static void n_JobClocksUpdaterCommit (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.JobClocksUpdaterCommit ();
		}
#pragma warning restore 0169

		IntPtr id_jobClocksUpdaterCommit;
		/// <summary>
		/// Calls jobClocksUpdaterCommit with no arguments and returns nothing.
		/// </summary>
		public unsafe void JobClocksUpdaterCommit ()
		{
			if (id_jobClocksUpdaterCommit == IntPtr.Zero)
				id_jobClocksUpdaterCommit = JNIEnv.GetMethodID (class_ref, "jobClocksUpdaterCommit", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_jobClocksUpdaterCommit);
		}

		/// <summary>
		/// Cached delegate for keytabSetUpdaterAdd, which takes four String parameters.
		/// </summary>
		static Delegate cb_keytabSetUpdaterAdd_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetKeytabSetUpdaterAdd_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_keytabSetUpdaterAdd_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_keytabSetUpdaterAdd_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_KeytabSetUpdaterAdd_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_keytabSetUpdaterAdd_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Unpacks four string handles and forwards them by position to KeytabSetUpdaterAdd.
		/// </summary>
		static void n_KeytabSetUpdaterAdd_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			__this.KeytabSetUpdaterAdd (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		IntPtr id_keytabSetUpdaterAdd_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		/// <summary>
		/// Follows the same four-string pattern as JobClocksUpdaterAdd but uses its own
		/// keytabSetUpdaterAdd method ID: four references are created, passed and then freed.
		/// </summary>
		public unsafe void KeytabSetUpdaterAdd (string p0, string p1, string p2, string p3)
		{
			if (id_keytabSetUpdaterAdd_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_keytabSetUpdaterAdd_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "keytabSetUpdaterAdd", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			JValue* __args = stackalloc JValue [4];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (native_p2);
			__args [3] = new JValue (native_p3);
			JNIEnv.CallVoidMethod  (Handle, id_keytabSetUpdaterAdd_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
			JNIEnv.DeleteLocalRef (native_p3);
		}

		/// <summary>
		/// Cached delegate for the keytabSetUpdaterCommit callback.
		/// </summary>
		static Delegate cb_keytabSetUpdaterCommit;
#pragma warning disable 0169
		static Delegate GetKeytabSetUpdaterCommitHandler ()
		{
			if (cb_keytabSetUpdaterCommit == null)
				cb_keytabSetUpdaterCommit = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_KeytabSetUpdaterCommit);
			return cb_keytabSetUpdaterCommit;
		}

		/// <summary>
		/// Forwards a no-argument Java call to KeytabSetUpdaterCommit on the managed
		/// implementation.
		/// </summary>
		static void n_KeytabSetUpdaterCommit (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.KeytabSetUpdaterCommit ();
		}
#pragma warning restore 0169

		IntPtr id_keytabSetUpdaterCommit;
		/// <summary>
		/// Calls keytabSetUpdaterCommit with signature "()V".
		/// </summary>
		public unsafe void KeytabSetUpdaterCommit ()
		{
			if (id_keytabSetUpdaterCommit == IntPtr.Zero)
				id_keytabSetUpdaterCommit = JNIEnv.GetMethodID (class_ref, "keytabSetUpdaterCommit", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_keytabSetUpdaterCommit);
		}

		/// <summary>
		/// Cached delegate for the one-argument localize overload. Each of the three localize
		/// overloads keeps its own delegate and method ID, because JNI tells them apart by
		/// signature, not by name.
		/// </summary>
		static Delegate cb_localize_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetLocalize_Ljava_lang_String_Handler ()
		{
			if (cb_localize_Ljava_lang_String_ == null)
				cb_localize_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Localize_Ljava_lang_String_);
			return cb_localize_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the key string, calls the one-argument managed Localize and returns the result as
		/// a new local jstring.
		/// </summary>
		static IntPtr n_Localize_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Localize (p0));
		}
#pragma warning restore 0169

		IntPtr id_localize_Ljava_lang_String_;
		/// <summary>
		/// Calls localize(String). The method ID cached here belongs only to the one-string
		/// signature; the two- and three-string overloads below resolve their own IDs.
		/// </summary>
		public unsafe string Localize (string p0)
		{
			if (id_localize_Ljava_lang_String_ == IntPtr.Zero)
				id_localize_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "localize", "(Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			string __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_localize_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for the two-argument localize overload.
		/// </summary>
		static Delegate cb_localize_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetLocalize_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_localize_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_localize_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Localize_Ljava_lang_String_Ljava_lang_String_);
			return cb_localize_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies two string arguments and returns the result of the two-argument managed Localize
		/// to Java.
		/// </summary>
		static IntPtr n_Localize_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Localize (p0, p1));
		}
#pragma warning restore 0169

		IntPtr id_localize_Ljava_lang_String_Ljava_lang_String_;
		/// <summary>
		/// Calls localize(String, String). For example, Localize("a", "b") looks up
		/// "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;" on its first call, then on
		/// each call creates and deletes two argument references.
		/// </summary>
		public unsafe string Localize (string p0, string p1)
		{
			if (id_localize_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_localize_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "localize", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			string __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_localize_Ljava_lang_String_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for the three-argument localize overload.
		/// </summary>
		static Delegate cb_localize_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetLocalize_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_localize_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_localize_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Localize_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_localize_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies three string arguments and returns the result of the three-argument managed
		/// Localize to Java.
		/// </summary>
		static IntPtr n_Localize_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Localize (p0, p1, p2));
		}
#pragma warning restore 0169

		IntPtr id_localize_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		/// <summary>
		/// Calls localize(String, String, String). Three argument references are created, passed at
		/// indices 0 to 2 and freed only after the result has been copied into __ret.
		/// </summary>
		public unsafe string Localize (string p0, string p1, string p2)
		{
			if (id_localize_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_localize_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "localize", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (native_p2);
			string __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_localize_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for moveFragmentSetConfirmMessage.
		/// </summary>
		static Delegate cb_moveFragmentSetConfirmMessage_Landroid_support_v4_app_Fragment_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetMoveFragmentSetConfirmMessage_Landroid_support_v4_app_Fragment_Ljava_lang_String_Handler ()
		{
			if (cb_moveFragmentSetConfirmMessage_Landroid_support_v4_app_Fragment_Ljava_lang_String_ == null)
				cb_moveFragmentSetConfirmMessage_Landroid_support_v4_app_Fragment_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_MoveFragmentSetConfirmMessage_Landroid_support_v4_app_Fragment_Ljava_lang_String_);
			return cb_moveFragmentSetConfirmMessage_Landroid_support_v4_app_Fragment_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the Fragment and the message string and forwards them to
		/// MoveFragmentSetConfirmMessage.
		/// </summary>
		static void n_MoveFragmentSetConfirmMessage_Landroid_support_v4_app_Fragment_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Support.V4.App.Fragment p0 = global::Java.Lang.Object.GetObject<global::Android.Support.V4.App.Fragment> (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.MoveFragmentSetConfirmMessage (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_moveFragmentSetConfirmMessage_Landroid_support_v4_app_Fragment_Ljava_lang_String_;
		/// <summary>
		/// Calls moveFragmentSetConfirmMessage(Fragment, String). Only the string at index 1 needs
		/// a reference created and freed; the Fragment travels through its own handle.
		/// </summary>
		public unsafe void MoveFragmentSetConfirmMessage (global::Android.Support.V4.App.Fragment p0, string p1)
		{
			if (id_moveFragmentSetConfirmMessage_Landroid_support_v4_app_Fragment_Ljava_lang_String_ == IntPtr.Zero)
				id_moveFragmentSetConfirmMessage_Landroid_support_v4_app_Fragment_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "moveFragmentSetConfirmMessage", "(Landroid/support/v4/app/Fragment;Ljava/lang/String;)V");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (native_p1);
			JNIEnv.CallVoidMethod  (Handle, id_moveFragmentSetConfirmMessage_Landroid_support_v4_app_Fragment_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// Cached delegate for the preciseTimeWithDate callback.
		/// </summary>
		static Delegate cb_preciseTimeWithDate_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPreciseTimeWithDate_Ljava_lang_String_Handler ()
		{
			if (cb_preciseTimeWithDate_Ljava_lang_String_ == null)
				cb_preciseTimeWithDate_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_PreciseTimeWithDate_Ljava_lang_String_);
			return cb_preciseTimeWithDate_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the incoming string and returns the managed PreciseTimeWithDate result to Java as
		/// a new local jstring.
		/// </summary>
		static IntPtr n_PreciseTimeWithDate_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.PreciseTimeWithDate (p0));
		}
#pragma warning restore 0169

		IntPtr id_preciseTimeWithDate_Ljava_lang_String_;
		/// <summary>
		/// Calls preciseTimeWithDate(String). It follows the same single-string create, call, copy
		/// and delete order as FriendlyDate.
		/// </summary>
		public unsafe string PreciseTimeWithDate (string p0)
		{
			if (id_preciseTimeWithDate_Ljava_lang_String_ == IntPtr.Zero)
				id_preciseTimeWithDate_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "preciseTimeWithDate", "(Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			string __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_preciseTimeWithDate_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for the privacyPolicyCreateFragment callback.
		/// </summary>
		static Delegate cb_privacyPolicyCreateFragment;
#pragma warning disable 0169
		static Delegate GetPrivacyPolicyCreateFragmentHandler ()
		{
			if (cb_privacyPolicyCreateFragment == null)
				cb_privacyPolicyCreateFragment = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_PrivacyPolicyCreateFragment);
			return cb_privacyPolicyCreateFragment;
		}

		/// <summary>
		/// Returns the Fragment produced by the managed implementation as a local reference through
		/// ToLocalJniHandle, so Java gets a handle that is valid in its own frame.
		/// </summary>
		static IntPtr n_PrivacyPolicyCreateFragment (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.PrivacyPolicyCreateFragment ());
		}
#pragma warning restore 0169

		IntPtr id_privacyPolicyCreateFragment;
		/// <summary>
		/// Calls privacyPolicyCreateFragment with no arguments and wraps the returned handle with
		/// TransferLocalRef. Ownership of that local reference passes to the returned managed
		/// Fragment peer.
		/// </summary>
		public unsafe global::Android.Support.V4.App.Fragment PrivacyPolicyCreateFragment ()
		{
			if (id_privacyPolicyCreateFragment == IntPtr.Zero)
				id_privacyPolicyCreateFragment = JNIEnv.GetMethodID (class_ref, "privacyPolicyCreateFragment", "()Landroid/support/v4/app/Fragment;");
			return global::Java.Lang.Object.GetObject<global::Android.Support.V4.App.Fragment> (JNIEnv.CallObjectMethod  (Handle, id_privacyPolicyCreateFragment), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for privacyPolicyShouldPrompt, which takes two Strings and returns a
		/// boolean.
		/// </summary>
		static Delegate cb_privacyPolicyShouldPrompt_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPrivacyPolicyShouldPrompt_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_privacyPolicyShouldPrompt_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_privacyPolicyShouldPrompt_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_PrivacyPolicyShouldPrompt_Ljava_lang_String_Ljava_lang_String_);
			return cb_privacyPolicyShouldPrompt_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts both strings and returns the managed boolean to Java directly.
		/// </summary>
		static bool n_PrivacyPolicyShouldPrompt_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			return __this.PrivacyPolicyShouldPrompt (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_privacyPolicyShouldPrompt_Ljava_lang_String_Ljava_lang_String_;
		/// <summary>
		/// Calls privacyPolicyShouldPrompt(String, String) through CallBooleanMethod. The result is
		/// stored in __ret before the two argument references are deleted, and then returned.
		/// </summary>
		public unsafe bool PrivacyPolicyShouldPrompt (string p0, string p1)
		{
			if (id_privacyPolicyShouldPrompt_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_privacyPolicyShouldPrompt_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "privacyPolicyShouldPrompt", "(Ljava/lang/String;Ljava/lang/String;)Z");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			bool __ret = JNIEnv.CallBooleanMethod  (Handle, id_privacyPolicyShouldPrompt_Ljava_lang_String_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for the recreateLocalization callback.
		/// </summary>
		static Delegate cb_recreateLocalization;
#pragma warning disable 0169
		static Delegate GetRecreateLocalizationHandler ()
		{
			if (cb_recreateLocalization == null)
				cb_recreateLocalization = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RecreateLocalization);
			return cb_recreateLocalization;
		}

		/// <summary>
		/// Forwards a no-argument Java call to RecreateLocalization on the managed implementation.
		/// </summary>
		static void n_RecreateLocalization (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RecreateLocalization ();
		}
#pragma warning restore 0169

		IntPtr id_recreateLocalization;
		/// <summary>
		/// Calls recreateLocalization with signature "()V" and no arguments.
		/// </summary>
		public unsafe void RecreateLocalization ()
		{
			if (id_recreateLocalization == IntPtr.Zero)
				id_recreateLocalization = JNIEnv.GetMethodID (class_ref, "recreateLocalization", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_recreateLocalization);
		}

		/// <summary>
		/// Cached delegate for the registerServices callback.
		/// </summary>
		static Delegate cb_registerServices;
#pragma warning disable 0169
		static Delegate GetRegisterServicesHandler ()
		{
			if (cb_registerServices == null)
				cb_registerServices = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RegisterServices);
			return cb_registerServices;
		}

		/// <summary>
		/// Forwards a no-argument Java call to RegisterServices on the managed implementation.
		/// </summary>
		static void n_RegisterServices (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RegisterServices ();
		}
#pragma warning restore 0169

		IntPtr id_registerServices;
		/// <summary>
		/// Calls registerServices with no arguments.
		/// </summary>
		public unsafe void RegisterServices ()
		{
			if (id_registerServices == IntPtr.Zero)
				id_registerServices = JNIEnv.GetMethodID (class_ref, "registerServices", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_registerServices);
		}

		/// <summary>
		/// Cached delegate for the removeSyncedSessions callback.
		/// </summary>
		static Delegate cb_removeSyncedSessions;
#pragma warning disable 0169
		static Delegate GetRemoveSyncedSessionsHandler ()
		{
			if (cb_removeSyncedSessions == null)
				cb_removeSyncedSessions = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RemoveSyncedSessions);
			return cb_removeSyncedSessions;
		}

		/// <summary>
		/// Forwards a no-argument Java call to RemoveSyncedSessions on the managed implementation.
		/// </summary>
		static void n_RemoveSyncedSessions (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RemoveSyncedSessions ();
		}
#pragma warning restore 0169

		IntPtr id_removeSyncedSessions;
		/// <summary>
		/// Calls removeSyncedSessions with no arguments.
		/// </summary>
		public unsafe void RemoveSyncedSessions ()
		{
			if (id_removeSyncedSessions == IntPtr.Zero)
				id_removeSyncedSessions = JNIEnv.GetMethodID (class_ref, "removeSyncedSessions", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_removeSyncedSessions);
		}

		/// <summary>
		/// Cached delegate for sessionsMigratorAddRecord, which takes three String parameters.
		/// </summary>
		static Delegate cb_sessionsMigratorAddRecord_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSessionsMigratorAddRecord_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_sessionsMigratorAddRecord_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_sessionsMigratorAddRecord_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_SessionsMigratorAddRecord_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_sessionsMigratorAddRecord_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies three string handles and forwards them by position to SessionsMigratorAddRecord.
		/// </summary>
		static void n_SessionsMigratorAddRecord_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.SessionsMigratorAddRecord (p0, p1, p2);
		}
#pragma warning restore 0169

		IntPtr id_sessionsMigratorAddRecord_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		/// <summary>
		/// Calls sessionsMigratorAddRecord with three String arguments. Three references are
		/// created, passed at indices 0 to 2 and deleted after the void call.
		/// </summary>
		public unsafe void SessionsMigratorAddRecord (string p0, string p1, string p2)
		{
			if (id_sessionsMigratorAddRecord_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_sessionsMigratorAddRecord_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "sessionsMigratorAddRecord", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (native_p2);
			JNIEnv.CallVoidMethod  (Handle, id_sessionsMigratorAddRecord_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
		}

		/// <summary>
		/// Cached delegate for sessionsMigratorAddSession. The name suffix encodes String, boolean,
		/// three Strings, one double and three ints.
		/// </summary>
		static Delegate cb_sessionsMigratorAddSession_Ljava_lang_String_ZLjava_lang_String_Ljava_lang_String_Ljava_lang_String_DIII;
#pragma warning disable 0169
		/// <summary>
		/// The Action type lists eleven parameters: environment, receiver, then the nine Java
		/// arguments in signature order. Strings appear as IntPtr handles and primitives as bool,
		/// double and int.
		/// </summary>
		static Delegate GetSessionsMigratorAddSession_Ljava_lang_String_ZLjava_lang_String_Ljava_lang_String_Ljava_lang_String_DIIIHandler ()
		{
			if (cb_sessionsMigratorAddSession_Ljava_lang_String_ZLjava_lang_String_Ljava_lang_String_Ljava_lang_String_DIII == null)
				cb_sessionsMigratorAddSession_Ljava_lang_String_ZLjava_lang_String_Ljava_lang_String_Ljava_lang_String_DIII = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool, IntPtr, IntPtr, IntPtr, double, int, int, int>) n_SessionsMigratorAddSession_Ljava_lang_String_ZLjava_lang_String_Ljava_lang_String_Ljava_lang_String_DIII);
			return cb_sessionsMigratorAddSession_Ljava_lang_String_ZLjava_lang_String_Ljava_lang_String_Ljava_lang_String_DIII;
		}

		/// <summary>
		/// Converts only the four string handles, p0, p2, p3 and p4. The bool, double and three
		/// ints arrive as managed values and are forwarded unchanged in their original positions.
		/// </summary>
		static void n_SessionsMigratorAddSession_Ljava_lang_String_ZLjava_lang_String_Ljava_lang_String_Ljava_lang_String_DIII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1, IntPtr native_p2, IntPtr native_p3, IntPtr native_p4, double p5, int p6, int p7, int p8)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			string p4 = JNIEnv.GetString (native_p4, JniHandleOwnership.DoNotTransfer);
			__this.SessionsMigratorAddSession (p0, p1, p2, p3, p4, p5, p6, p7, p8);
		}
#pragma warning restore 0169

		IntPtr id_sessionsMigratorAddSession_Ljava_lang_String_ZLjava_lang_String_Ljava_lang_String_Ljava_lang_String_DIII;
		/// <summary>
		/// Calls sessionsMigratorAddSession with nine arguments matching
		/// "(Ljava/lang/String;ZLjava/lang/String;Ljava/lang/String;Ljava/lang/String;DIII)V".
		/// </summary>
		public unsafe void SessionsMigratorAddSession (string p0, bool p1, string p2, string p3, string p4, double p5, int p6, int p7, int p8)
		{
			if (id_sessionsMigratorAddSession_Ljava_lang_String_ZLjava_lang_String_Ljava_lang_String_Ljava_lang_String_DIII == IntPtr.Zero)
				id_sessionsMigratorAddSession_Ljava_lang_String_ZLjava_lang_String_Ljava_lang_String_Ljava_lang_String_DIII = JNIEnv.GetMethodID (class_ref, "sessionsMigratorAddSession", "(Ljava/lang/String;ZLjava/lang/String;Ljava/lang/String;Ljava/lang/String;DIII)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			IntPtr native_p4 = JNIEnv.NewString (p4);
			// Nine slots laid out by parameter position: 0 string, 1 bool, 2 to 4 strings, 5
			// double, 6 to 8 ints. For example, p5 at index 5 must stay a double JValue because
			// the signature declares D there.
			JValue* __args = stackalloc JValue [9];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (native_p2);
			__args [3] = new JValue (native_p3);
			__args [4] = new JValue (native_p4);
			__args [5] = new JValue (p5);
			__args [6] = new JValue (p6);
			__args [7] = new JValue (p7);
			__args [8] = new JValue (p8);
			JNIEnv.CallVoidMethod  (Handle, id_sessionsMigratorAddSession_Ljava_lang_String_ZLjava_lang_String_Ljava_lang_String_Ljava_lang_String_DIII, __args);
			// Only the four references made by NewString are deleted; the primitive slots hold no
			// references.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p2);
			JNIEnv.DeleteLocalRef (native_p3);
			JNIEnv.DeleteLocalRef (native_p4);
		}

		/// <summary>
		/// Cached delegate for sessionsMigratorCommit, whose callback returns a boolean.
		/// </summary>
		static Delegate cb_sessionsMigratorCommit;
#pragma warning disable 0169
		static Delegate GetSessionsMigratorCommitHandler ()
		{
			if (cb_sessionsMigratorCommit == null)
				cb_sessionsMigratorCommit = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_SessionsMigratorCommit);
			return cb_sessionsMigratorCommit;
		}

		/// <summary>
		/// Returns the managed commit result straight to Java as a jboolean.
		/// </summary>
		static bool n_SessionsMigratorCommit (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SessionsMigratorCommit ();
		}
#pragma warning restore 0169

		IntPtr id_sessionsMigratorCommit;
		/// <summary>
		/// Calls sessionsMigratorCommit with signature "()Z" and returns the boolean the Java
		/// method reports.
		/// </summary>
		public unsafe bool SessionsMigratorCommit ()
		{
			if (id_sessionsMigratorCommit == IntPtr.Zero)
				id_sessionsMigratorCommit = JNIEnv.GetMethodID (class_ref, "sessionsMigratorCommit", "()Z");
			return JNIEnv.CallBooleanMethod  (Handle, id_sessionsMigratorCommit);
		}

		/// <summary>
		/// Cached delegate for setDebugLevel. The Z suffix marks its single boolean parameter.
		/// </summary>
		static Delegate cb_setDebugLevel_Z;
#pragma warning disable 0169
		static Delegate GetSetDebugLevel_ZHandler ()
		{
			if (cb_setDebugLevel_Z == null)
				cb_setDebugLevel_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetDebugLevel_Z);
			return cb_setDebugLevel_Z;
		}

		/// <summary>
		/// Forwards the boolean from Java unchanged to SetDebugLevel.
		/// </summary>
		static void n_SetDebugLevel_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetDebugLevel (p0);
		}
#pragma warning restore 0169

		IntPtr id_setDebugLevel_Z;
		/// <summary>
		/// Passes the single bool in a one-slot JValue array; no references are created or freed.
		/// </summary>
		public unsafe void SetDebugLevel (bool p0)
		{
			if (id_setDebugLevel_Z == IntPtr.Zero)
				id_setDebugLevel_Z = JNIEnv.GetMethodID (class_ref, "setDebugLevel", "(Z)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_setDebugLevel_Z, __args);
		}

		/// <summary>
		/// Cached delegate for the setSessionsSent callback.
		/// </summary>
		static Delegate cb_setSessionsSent;
#pragma warning disable 0169
		static Delegate GetSetSessionsSentHandler ()
		{
			if (cb_setSessionsSent == null)
				cb_setSessionsSent = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SetSessionsSent);
			return cb_setSessionsSent;
		}

		/// <summary>
		/// Forwards a no-argument Java call to SetSessionsSent on the managed implementation.
		/// </summary>
		static void n_SetSessionsSent (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetSessionsSent ();
		}
#pragma warning restore 0169

		IntPtr id_setSessionsSent;
		/// <summary>
		/// Calls setSessionsSent with no arguments.
		/// </summary>
		public unsafe void SetSessionsSent ()
		{
			if (id_setSessionsSent == IntPtr.Zero)
				id_setSessionsSent = JNIEnv.GetMethodID (class_ref, "setSessionsSent", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_setSessionsSent);
		}

		/// <summary>
		/// Cached delegate for signInFragmentShowError.
		/// </summary>
		static Delegate cb_signInFragmentShowError_Landroid_support_v4_app_Fragment_;
#pragma warning disable 0169
		static Delegate GetSignInFragmentShowError_Landroid_support_v4_app_Fragment_Handler ()
		{
			if (cb_signInFragmentShowError_Landroid_support_v4_app_Fragment_ == null)
				cb_signInFragmentShowError_Landroid_support_v4_app_Fragment_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SignInFragmentShowError_Landroid_support_v4_app_Fragment_);
			return cb_signInFragmentShowError_Landroid_support_v4_app_Fragment_;
		}

		/// <summary>
		/// Maps the Fragment handle to its managed peer and forwards it to SignInFragmentShowError.
		/// </summary>
		static void n_SignInFragmentShowError_Landroid_support_v4_app_Fragment_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Support.V4.App.Fragment p0 = global::Java.Lang.Object.GetObject<global::Android.Support.V4.App.Fragment> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SignInFragmentShowError (p0);
		}
#pragma warning restore 0169

		IntPtr id_signInFragmentShowError_Landroid_support_v4_app_Fragment_;
		/// <summary>
		/// Calls signInFragmentShowError(Fragment). The Fragment goes in through its existing
		/// handle, so there is nothing to free.
		/// </summary>
		public unsafe void SignInFragmentShowError (global::Android.Support.V4.App.Fragment p0)
		{
			if (id_signInFragmentShowError_Landroid_support_v4_app_Fragment_ == IntPtr.Zero)
				id_signInFragmentShowError_Landroid_support_v4_app_Fragment_ = JNIEnv.GetMethodID (class_ref, "signInFragmentShowError", "(Landroid/support/v4/app/Fragment;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_signInFragmentShowError_Landroid_support_v4_app_Fragment_, __args);
		}

		/// <summary>
		/// Cached delegate for siteHubNearbyFragmentSetPlace. The DD suffix stands for its two
		/// double parameters.
		/// </summary>
		static Delegate cb_siteHubNearbyFragmentSetPlace_Landroid_support_v4_app_Fragment_Ljava_lang_String_DD;
#pragma warning disable 0169
		static Delegate GetSiteHubNearbyFragmentSetPlace_Landroid_support_v4_app_Fragment_Ljava_lang_String_DDHandler ()
		{
			if (cb_siteHubNearbyFragmentSetPlace_Landroid_support_v4_app_Fragment_Ljava_lang_String_DD == null)
				cb_siteHubNearbyFragmentSetPlace_Landroid_support_v4_app_Fragment_Ljava_lang_String_DD = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, double, double>) n_SiteHubNearbyFragmentSetPlace_Landroid_support_v4_app_Fragment_Ljava_lang_String_DD);
			return cb_siteHubNearbyFragmentSetPlace_Landroid_support_v4_app_Fragment_Ljava_lang_String_DD;
		}

		/// <summary>
		/// Converts the Fragment and the string; the two doubles p2 and p3 pass through unchanged.
		/// </summary>
		static void n_SiteHubNearbyFragmentSetPlace_Landroid_support_v4_app_Fragment_Ljava_lang_String_DD (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, double p2, double p3)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Support.V4.App.Fragment p0 = global::Java.Lang.Object.GetObject<global::Android.Support.V4.App.Fragment> (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SiteHubNearbyFragmentSetPlace (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		IntPtr id_siteHubNearbyFragmentSetPlace_Landroid_support_v4_app_Fragment_Ljava_lang_String_DD;
		/// <summary>
		/// Calls siteHubNearbyFragmentSetPlace(Fragment, String, double, double). Only the string
		/// at index 1 gets a new reference. The Fragment at index 0 and the doubles at indices 2
		/// and 3 go into their slots directly.
		/// </summary>
		public unsafe void SiteHubNearbyFragmentSetPlace (global::Android.Support.V4.App.Fragment p0, string p1, double p2, double p3)
		{
			if (id_siteHubNearbyFragmentSetPlace_Landroid_support_v4_app_Fragment_Ljava_lang_String_DD == IntPtr.Zero)
				id_siteHubNearbyFragmentSetPlace_Landroid_support_v4_app_Fragment_Ljava_lang_String_DD = JNIEnv.GetMethodID (class_ref, "siteHubNearbyFragmentSetPlace", "(Landroid/support/v4/app/Fragment;Ljava/lang/String;DD)V");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JValue* __args = stackalloc JValue [4];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (p2);
			__args [3] = new JValue (p3);
			JNIEnv.CallVoidMethod  (Handle, id_siteHubNearbyFragmentSetPlace_Landroid_support_v4_app_Fragment_Ljava_lang_String_DD, __args);
			JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// Cached delegate for timeClockFragmentSetClockedInState.
		/// </summary>
		static Delegate cb_timeClockFragmentSetClockedInState_Landroid_support_v4_app_Fragment_ZLjava_util_Date_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetTimeClockFragmentSetClockedInState_Landroid_support_v4_app_Fragment_ZLjava_util_Date_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_timeClockFragmentSetClockedInState_Landroid_support_v4_app_Fragment_ZLjava_util_Date_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_timeClockFragmentSetClockedInState_Landroid_support_v4_app_Fragment_ZLjava_util_Date_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool, IntPtr, IntPtr, IntPtr>) n_TimeClockFragmentSetClockedInState_Landroid_support_v4_app_Fragment_ZLjava_util_Date_Ljava_lang_String_Ljava_lang_String_);
			return cb_timeClockFragmentSetClockedInState_Landroid_support_v4_app_Fragment_ZLjava_util_Date_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Maps two object handles to managed peers, the Fragment and the java.util.Date, and
		/// copies the two strings. All five arguments are then forwarded with the bool unchanged.
		/// </summary>
		static void n_TimeClockFragmentSetClockedInState_Landroid_support_v4_app_Fragment_ZLjava_util_Date_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1, IntPtr native_p2, IntPtr native_p3, IntPtr native_p4)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Support.V4.App.Fragment p0 = global::Java.Lang.Object.GetObject<global::Android.Support.V4.App.Fragment> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Util.Date p2 = global::Java.Lang.Object.GetObject<global::Java.Util.Date> (native_p2, JniHandleOwnership.DoNotTransfer);
			string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			string p4 = JNIEnv.GetString (native_p4, JniHandleOwnership.DoNotTransfer);
			__this.TimeClockFragmentSetClockedInState (p0, p1, p2, p3, p4);
		}
#pragma warning restore 0169

		IntPtr id_timeClockFragmentSetClockedInState_Landroid_support_v4_app_Fragment_ZLjava_util_Date_Ljava_lang_String_Ljava_lang_String_;
		/// <summary>
		/// Calls timeClockFragmentSetClockedInState with a Fragment, a bool, a Date and two
		/// strings. The Fragment and the Date travel through their existing handles, so only the
		/// strings at indices 3 and 4 are created and later deleted.
		/// </summary>
		public unsafe void TimeClockFragmentSetClockedInState (global::Android.Support.V4.App.Fragment p0, bool p1, global::Java.Util.Date p2, string p3, string p4)
		{
			if (id_timeClockFragmentSetClockedInState_Landroid_support_v4_app_Fragment_ZLjava_util_Date_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_timeClockFragmentSetClockedInState_Landroid_support_v4_app_Fragment_ZLjava_util_Date_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "timeClockFragmentSetClockedInState", "(Landroid/support/v4/app/Fragment;ZLjava/util/Date;Ljava/lang/String;Ljava/lang/String;)V");
			IntPtr native_p3 = JNIEnv.NewString (p3);
			IntPtr native_p4 = JNIEnv.NewString (p4);
			JValue* __args = stackalloc JValue [5];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			__args [3] = new JValue (native_p3);
			__args [4] = new JValue (native_p4);
			JNIEnv.CallVoidMethod  (Handle, id_timeClockFragmentSetClockedInState_Landroid_support_v4_app_Fragment_ZLjava_util_Date_Ljava_lang_String_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p3);
			JNIEnv.DeleteLocalRef (native_p4);
		}

		/// <summary>
		/// Cached delegate for timeClockFragmentSetClockedInStateForOthers. The III suffix stands
		/// for three int parameters.
		/// </summary>
		static Delegate cb_timeClockFragmentSetClockedInStateForOthers_Landroid_support_v4_app_Fragment_III;
#pragma warning disable 0169
		static Delegate GetTimeClockFragmentSetClockedInStateForOthers_Landroid_support_v4_app_Fragment_IIIHandler ()
		{
			if (cb_timeClockFragmentSetClockedInStateForOthers_Landroid_support_v4_app_Fragment_III == null)
				cb_timeClockFragmentSetClockedInStateForOthers_Landroid_support_v4_app_Fragment_III = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, int, int>) n_TimeClockFragmentSetClockedInStateForOthers_Landroid_support_v4_app_Fragment_III);
			return cb_timeClockFragmentSetClockedInStateForOthers_Landroid_support_v4_app_Fragment_III;
		}

		/// <summary>
		/// Maps the Fragment handle and forwards it with the three ints unchanged.
		/// </summary>
		static void n_TimeClockFragmentSetClockedInStateForOthers_Landroid_support_v4_app_Fragment_III (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2, int p3)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Support.V4.App.Fragment p0 = global::Java.Lang.Object.GetObject<global::Android.Support.V4.App.Fragment> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.TimeClockFragmentSetClockedInStateForOthers (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		IntPtr id_timeClockFragmentSetClockedInStateForOthers_Landroid_support_v4_app_Fragment_III;
		/// <summary>
		/// Passes a Fragment and three ints. All four values go straight into JValue slots, so the
		/// call needs no reference cleanup.
		/// </summary>
		public unsafe void TimeClockFragmentSetClockedInStateForOthers (global::Android.Support.V4.App.Fragment p0, int p1, int p2, int p3)
		{
			if (id_timeClockFragmentSetClockedInStateForOthers_Landroid_support_v4_app_Fragment_III == IntPtr.Zero)
				id_timeClockFragmentSetClockedInStateForOthers_Landroid_support_v4_app_Fragment_III = JNIEnv.GetMethodID (class_ref, "timeClockFragmentSetClockedInStateForOthers", "(Landroid/support/v4/app/Fragment;III)V");
			JValue* __args = stackalloc JValue [4];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			__args [3] = new JValue (p3);
			JNIEnv.CallVoidMethod  (Handle, id_timeClockFragmentSetClockedInStateForOthers_Landroid_support_v4_app_Fragment_III, __args);
		}

		/// <summary>
		/// Cached delegate for timeClockFragmentSetSyncState.
		/// </summary>
		static Delegate cb_timeClockFragmentSetSyncState_Landroid_support_v4_app_Fragment_ZLjava_util_Date_;
#pragma warning disable 0169
		static Delegate GetTimeClockFragmentSetSyncState_Landroid_support_v4_app_Fragment_ZLjava_util_Date_Handler ()
		{
			if (cb_timeClockFragmentSetSyncState_Landroid_support_v4_app_Fragment_ZLjava_util_Date_ == null)
				cb_timeClockFragmentSetSyncState_Landroid_support_v4_app_Fragment_ZLjava_util_Date_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool, IntPtr>) n_TimeClockFragmentSetSyncState_Landroid_support_v4_app_Fragment_ZLjava_util_Date_);
			return cb_timeClockFragmentSetSyncState_Landroid_support_v4_app_Fragment_ZLjava_util_Date_;
		}

		/// <summary>
		/// Maps both the Fragment and the Date handles to managed peers without taking ownership
		/// and forwards them with the bool.
		/// </summary>
		static void n_TimeClockFragmentSetSyncState_Landroid_support_v4_app_Fragment_ZLjava_util_Date_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1, IntPtr native_p2)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Support.V4.App.Fragment p0 = global::Java.Lang.Object.GetObject<global::Android.Support.V4.App.Fragment> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Util.Date p2 = global::Java.Lang.Object.GetObject<global::Java.Util.Date> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.TimeClockFragmentSetSyncState (p0, p1, p2);
		}
#pragma warning restore 0169

		IntPtr id_timeClockFragmentSetSyncState_Landroid_support_v4_app_Fragment_ZLjava_util_Date_;
		/// <summary>
		/// Calls timeClockFragmentSetSyncState(Fragment, boolean, Date). Both objects travel
		/// through their own handles, so nothing is freed afterwards.
		/// </summary>
		public unsafe void TimeClockFragmentSetSyncState (global::Android.Support.V4.App.Fragment p0, bool p1, global::Java.Util.Date p2)
		{
			if (id_timeClockFragmentSetSyncState_Landroid_support_v4_app_Fragment_ZLjava_util_Date_ == IntPtr.Zero)
				id_timeClockFragmentSetSyncState_Landroid_support_v4_app_Fragment_ZLjava_util_Date_ = JNIEnv.GetMethodID (class_ref, "timeClockFragmentSetSyncState", "(Landroid/support/v4/app/Fragment;ZLjava/util/Date;)V");
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			JNIEnv.CallVoidMethod  (Handle, id_timeClockFragmentSetSyncState_Landroid_support_v4_app_Fragment_ZLjava_util_Date_, __args);
		}

		/// <summary>
		/// Cached delegate for viewModelBackPressed.
		/// </summary>
		static Delegate cb_viewModelBackPressed_Landroid_support_v4_app_Fragment_;
#pragma warning disable 0169
		static Delegate GetViewModelBackPressed_Landroid_support_v4_app_Fragment_Handler ()
		{
			if (cb_viewModelBackPressed_Landroid_support_v4_app_Fragment_ == null)
				cb_viewModelBackPressed_Landroid_support_v4_app_Fragment_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ViewModelBackPressed_Landroid_support_v4_app_Fragment_);
			return cb_viewModelBackPressed_Landroid_support_v4_app_Fragment_;
		}

		/// <summary>
		/// Maps the Fragment handle and forwards it to ViewModelBackPressed.
		/// </summary>
		static void n_ViewModelBackPressed_Landroid_support_v4_app_Fragment_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Support.V4.App.Fragment p0 = global::Java.Lang.Object.GetObject<global::Android.Support.V4.App.Fragment> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ViewModelBackPressed (p0);
		}
#pragma warning restore 0169

		IntPtr id_viewModelBackPressed_Landroid_support_v4_app_Fragment_;
		/// <summary>
		/// Calls viewModelBackPressed(Fragment) with a one-slot argument array and no reference
		/// cleanup.
		/// </summary>
		public unsafe void ViewModelBackPressed (global::Android.Support.V4.App.Fragment p0)
		{
			if (id_viewModelBackPressed_Landroid_support_v4_app_Fragment_ == IntPtr.Zero)
				id_viewModelBackPressed_Landroid_support_v4_app_Fragment_ = JNIEnv.GetMethodID (class_ref, "viewModelBackPressed", "(Landroid/support/v4/app/Fragment;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_viewModelBackPressed_Landroid_support_v4_app_Fragment_, __args);
		}

		/// <summary>
		/// Cached delegate for viewModelGetId.
		/// </summary>
		static Delegate cb_viewModelGetId_Landroid_support_v4_app_Fragment_;
#pragma warning disable 0169
		static Delegate GetViewModelGetId_Landroid_support_v4_app_Fragment_Handler ()
		{
			if (cb_viewModelGetId_Landroid_support_v4_app_Fragment_ == null)
				cb_viewModelGetId_Landroid_support_v4_app_Fragment_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_ViewModelGetId_Landroid_support_v4_app_Fragment_);
			return cb_viewModelGetId_Landroid_support_v4_app_Fragment_;
		}

		/// <summary>
		/// Maps the Fragment and returns the managed id string to Java as a new local jstring.
		/// </summary>
		static IntPtr n_ViewModelGetId_Landroid_support_v4_app_Fragment_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Mitato.Mobile.Dotnet.INativeBridge __this = global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Support.V4.App.Fragment p0 = global::Java.Lang.Object.GetObject<global::Android.Support.V4.App.Fragment> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ViewModelGetId (p0));
		}
#pragma warning restore 0169

		IntPtr id_viewModelGetId_Landroid_support_v4_app_Fragment_;
		/// <summary>
		/// Calls viewModelGetId(Fragment). The returned jstring is owned and released by GetString
		/// through TransferLocalRef.
		/// </summary>
		public unsafe string ViewModelGetId (global::Android.Support.V4.App.Fragment p0)
		{
			if (id_viewModelGetId_Landroid_support_v4_app_Fragment_ == IntPtr.Zero)
				id_viewModelGetId_Landroid_support_v4_app_Fragment_ = JNIEnv.GetMethodID (class_ref, "viewModelGetId", "(Landroid/support/v4/app/Fragment;)Ljava/lang/String;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_viewModelGetId_Landroid_support_v4_app_Fragment_, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Exposes the shared peer-member table, which ties this invoker to the Java interface name
		/// given to XAPeerMembers.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports class_ref, the concrete class of the wrapped object, to the base class as its
		/// threshold class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Reports the managed peer type recorded in _members, which is INativeBridgeInvoker
		/// itself.
		/// </summary>
		protected override System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Built once per process from the JNI name of the interface and this invoker type.
		/// java_class_ref, JniPeerMembers and ThresholdType all read from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/mitato/mobile/dotnet/INativeBridge", typeof (INativeBridgeInvoker));

		/// <summary>
		/// Hides the base GetObject so that callers get the result typed as INativeBridge. It
		/// passes handle and transfer through unchanged to the generic lookup.
		/// </summary>
		public static new INativeBridge GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<INativeBridge> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor stores the handle, because it is evaluated as the base
		/// constructor's argument. If the object does not implement the interface, for example a
		/// plain java.lang.Object, it throws InvalidCastException naming the actual class and the
		/// interface, and construction fails.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.mitato.mobile.dotnet.INativeBridge"));
			return handle;
		}

		/// <summary>
		/// Releases the class global reference before the base class disposes of the object handle.
		/// class_ref is zeroed after the check, so a second Dispose skips the delete instead of
		/// freeing the same global reference twice.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate runs first through the base argument. The body then asks JNI for the object's
		/// class, which comes back as a local reference valid only in the current frame. That
		/// reference is promoted to a global one, so later calls on any thread can use it, and the
		/// temporary local reference is deleted at once.
		/// </summary>
		public INativeBridgeInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}
	}
}
