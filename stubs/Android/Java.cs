// Stand-in for the Android host (Mono.Android): Java.Lang, Java.Util, Java.IO, Java.Interop and
// Android.Runtime as the app's code uses them. There is no Java VM here: the JNI calls that the
// binding code makes throw when called, and nothing calls them when a type loads.
using System;
using System.Collections.Generic;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Constructor | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) { Name = name; Signature = signature; Connector = connector; }
        public string Name { get; }
        public string Signature { get; }
        public string Connector { get; }
        public bool DoNotGenerateAcw { get; set; }
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2
    }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public static class Extensions
    {
        /// <summary>
        /// A plain cast here: every stand-in object is already its managed type.
        /// </summary>
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject => (TResult)instance;
    }

    public static class ResourceIdManager
    {
        /// <summary>
        /// Does nothing here; Mono.Android updates the resource ids of referenced libraries.
        /// </summary>
        public static void UpdateIdValues() { }
    }

    public struct JValue
    {
        private readonly IntPtr _value;
        public JValue(IntPtr value) { _value = value; }
        public JValue(bool value) { _value = value ? (IntPtr)1 : IntPtr.Zero; }
        public JValue(int value) { _value = (IntPtr)value; }
        public JValue(double value) { _value = (IntPtr)BitConverter.DoubleToInt64Bits(value); }
        public JValue(IJavaObject value) { _value = value?.Handle ?? IntPtr.Zero; }
    }

    public static class JNINativeWrapper
    {
        /// <summary>
        /// Returns the delegate as it is, where Mono.Android wraps it so exceptions are passed
        /// across JNI.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    public static class JNIEnv
    {
        private static Exception NoVm() => new NotSupportedException("no Java VM");
        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => throw NoVm();
        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod) => throw NoVm();
        public static unsafe IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => throw NoVm();
        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod) => throw NoVm();
        public static unsafe void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => throw NoVm();
        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod) => throw NoVm();
        public static unsafe bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => throw NoVm();
        public static IntPtr NewString(string text) => throw NoVm();
        public static string GetString(IntPtr value, JniHandleOwnership transfer) => throw NoVm();
        public static void DeleteLocalRef(IntPtr jobject) => throw NoVm();
        public static IntPtr NewGlobalRef(IntPtr jobject) => throw NoVm();
        public static void DeleteGlobalRef(IntPtr jobject) => throw NoVm();
        public static IntPtr GetObjectClass(IntPtr jobject) => throw NoVm();
        public static bool IsInstanceOf(IntPtr obj, IntPtr clazz) => throw NoVm();
        public static string GetClassNameFromInstance(IntPtr jobject) => throw NoVm();
        public static IntPtr ToLocalJniHandle(IJavaObject value) => throw NoVm();
    }

    public class XAPeerMembers : Java.Interop.JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType) { }
    }
}

namespace Java.Interop
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = false)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    public interface IJavaPeerable : IDisposable
    {
    }

    public struct JniObjectReference
    {
        public IntPtr Handle => throw new NotSupportedException("no Java VM");
    }

    public struct JniArgumentValue
    {
        private readonly IntPtr _value;
        public JniArgumentValue(IntPtr value) { _value = value; }
    }

    public class JniPeerMembers
    {
        /// <summary>
        /// The JNI type name is dropped; only the managed type is kept.
        /// </summary>
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            ManagedPeerType = managedPeerType;
        }

        public Type ManagedPeerType { get; }
        public JniType JniPeerType => throw new NotSupportedException("no Java VM");
        public JniInstanceMethods InstanceMethods => throw new NotSupportedException("no Java VM");
        public JniStaticMethods StaticMethods => throw new NotSupportedException("no Java VM");

        public class JniType
        {
            public JniObjectReference PeerReference => default;
        }

        public class JniInstanceMethods
        {
            public unsafe JniObjectReference StartCreateInstance(string signature, Type declaringType, JniArgumentValue* parameters) => throw new NotSupportedException("no Java VM");
            public unsafe void FinishCreateInstance(string signature, IJavaPeerable self, JniArgumentValue* parameters) => throw new NotSupportedException("no Java VM");
        }

        public class JniStaticMethods
        {
            public unsafe JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) => throw new NotSupportedException("no Java VM");
            public unsafe void InvokeVoidMethod(string encodedMember, JniArgumentValue* parameters) => throw new NotSupportedException("no Java VM");
        }
    }
}

namespace Java.Lang
{
    using Android.Runtime;

    /// <summary>
    /// Base of the Java peers; here a plain .NET object with no Java side.
    /// </summary>
    public class Object : IJavaObject, Java.Interop.IJavaPeerable
    {
        public Object() { }

        /// <summary>
        /// The ownership argument is ignored: no Java reference is taken or released.
        /// </summary>
        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; private set; }

        public virtual Java.Interop.JniPeerMembers JniPeerMembers => null;

        protected virtual IntPtr ThresholdClass => IntPtr.Zero;

        protected virtual Type ThresholdType => GetType();

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            Handle = value;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Releases nothing and keeps the handle, where Mono.Android frees the Java reference on
        /// dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing) { }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class => throw new NotSupportedException("no Java VM");

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class => throw new NotSupportedException("no Java VM");
    }

    public interface ICharSequence : IJavaObject, IEnumerable<char>
    {
        int Length();
    }

    /// <summary>
    /// A Java string: what TextView.TextFormatted holds for plain text.
    /// </summary>
    public sealed class String : Object, ICharSequence
    {
        private readonly string _value;
        public String(string value) { _value = value ?? string.Empty; }
        public int Length() => _value.Length;
        public IEnumerator<char> GetEnumerator() => _value.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
        public override string ToString() => _value;
    }
}

namespace Java.Util
{
    public class Date : Java.Lang.Object
    {
        public Date(long milliseconds) { Time = milliseconds; }

        /// <summary>
        /// Milliseconds since 1970-01-01 UTC.
        /// </summary>
        public long Time { get; set; }

        /// <summary>
        /// Formats as "yyyy-MM-dd HH:mm:ssZ" in UTC, unlike Java's Date.toString, which gives the
        /// weekday, month name and local time zone.
        /// </summary>
        public override string ToString() => DateTimeOffset.FromUnixTimeMilliseconds(Time).ToString("u");
    }
}

namespace Java.IO
{
    public abstract class Writer : Java.Lang.Object
    {
    }
}
