/*
 * Exposes a Java class to .NET through JNI, with a static Bridge property that reads and writes an
 * INativeBridge held on the Java side. One static JniPeerMembers, keyed by the Java class name,
 * resolves the class handle and method IDs for every member, so reads and writes go through the
 * Java getBridge and setBridge methods rather than a managed field.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Mitato.Mobile.Dotnet {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.mitato.mobile.dotnet']/class[@name='DNBridgeHolder']"
	[global::Android.Runtime.Register ("com/mitato/mobile/dotnet/DNBridgeHolder", DoNotGenerateAcw=true)]
	public class DNBridgeHolder : global::Java.Lang.Object {
		/// <summary>
		/// The class and threshold handles come from the same cached peer type, so runtime dispatch
		/// treats this wrapper as the Java class registered above.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected DNBridgeHolder (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static readonly global::Java.Interop.JniPeerMembers _members =  new global::Android.Runtime.XAPeerMembers ("com/mitato/mobile/dotnet/DNBridgeHolder", typeof (DNBridgeHolder));
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.mitato.mobile.dotnet']/class[@name='DNBridgeHolder']/constructor[@name='DNBridgeHolder' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe DNBridgeHolder () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means a Java instance already exists, for example one created from
			// a Java subclass, so no second object is made.
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// Ownership of the new local reference passes to this wrapper.
			SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
		// Metadata.xml XPath method reference: path="/api/package[@name='com.mitato.mobile.dotnet']/class[@name='DNBridgeHolder']/method[@name='getBridge' and count(parameter)=0]"
		public unsafe static global::Com.Mitato.Mobile.Dotnet.INativeBridge Bridge {
			[global::Android.Runtime.Register ("getBridge", "()Lcom/mitato/mobile/dotnet/INativeBridge;", "")]
			get {
				const string __id = "getBridge.()Lcom/mitato/mobile/dotnet/INativeBridge;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Ownership of the returned local reference passes to the wrapper, and a null Java
				// result gives null.
				return global::Java.Lang.Object.GetObject<global::Com.Mitato.Mobile.Dotnet.INativeBridge> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setBridge", "(Lcom/mitato/mobile/dotnet/INativeBridge;)V", "")]
			set {
				const string __id = "setBridge.(Lcom/mitato/mobile/dotnet/INativeBridge;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null value is sent as a null JNI reference, which clears the bridge on the
					// Java side.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.StaticMethods.InvokeVoidMethod (__id, __args);
				} finally {
					// Keeps value reachable until the call returns, so its Java peer is not
					// collected while in use.
					global::System.GC.KeepAlive (value);
				}
			}
		}
	}

}
