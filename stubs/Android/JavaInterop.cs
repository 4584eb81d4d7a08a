// Stand-in for Java.Interop and Android.Runtime (Mono.Android): the JNI surface that the binding
// library and the app call. No JVM is reached: a JNI call is printed and returns null/false/0.
using System.Runtime.InteropServices;

namespace Java.Interop
{
    public interface IJavaPeerable : IDisposable
    {
        JniObjectReference PeerReference { get; }
        JniPeerMembers JniPeerMembers { get; }
    }

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle) { Handle = handle; }
        public IntPtr Handle { get; }
        public bool IsValid => Handle != IntPtr.Zero;
    }

    [StructLayout(LayoutKind.Explicit)]
    public struct JniArgumentValue
    {
        [FieldOffset(0)] long value;
        public JniArgumentValue(bool value) { this.value = value ? 1 : 0; }
        public JniArgumentValue(int value) { this.value = value; }
        public JniArgumentValue(long value) { this.value = value; }
        public JniArgumentValue(IntPtr value) { this.value = value; }
        public JniArgumentValue(JniObjectReference value) { this.value = value.Handle; }
    }

    public class JniType
    {
        public JniType(string name) { Name = name; }
        public string Name { get; }
        public JniObjectReference PeerReference => default;
    }

    /// <summary>Field and method access of one Java class; every call is printed, none reaches a JVM.</summary>
    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            JniPeerType = new JniType(jniPeerTypeName);
            StaticFields = new JniStaticFields(this);
            StaticMethods = new JniStaticMethods(this);
            InstanceMethods = new JniInstanceMethods(this);
        }
        public string JniPeerTypeName { get; }
        public Type ManagedPeerType { get; }
        public JniType JniPeerType { get; }
        public JniStaticFields StaticFields { get; }
        public JniStaticMethods StaticMethods { get; }
        public JniInstanceMethods InstanceMethods { get; }

        /// <summary>
        /// Every field and method access ends here and only prints the member id; no Java code
        /// runs.
        /// </summary>
        internal void Call(string id) => Console.WriteLine($"[jni] {JniPeerTypeName}.{id}");

        public sealed class JniStaticFields
        {
            readonly JniPeerMembers m;
            internal JniStaticFields(JniPeerMembers m) { this.m = m; }
            public bool GetBooleanValue(string id) { m.Call(id); return false; }
            public JniObjectReference GetObjectValue(string id) { m.Call(id); return default; }
            public void SetValue(string id, bool value) => m.Call(id);
            public void SetValue(string id, JniObjectReference value) => m.Call(id);
        }

        public sealed class JniStaticMethods
        {
            readonly JniPeerMembers m;
            internal JniStaticMethods(JniPeerMembers m) { this.m = m; }
            public unsafe void InvokeVoidMethod(string id, JniArgumentValue* args) => m.Call(id);
            public unsafe bool InvokeBooleanMethod(string id, JniArgumentValue* args) { m.Call(id); return false; }
            public unsafe JniObjectReference InvokeObjectMethod(string id, JniArgumentValue* args) { m.Call(id); return default; }
        }

        public sealed class JniInstanceMethods
        {
            readonly JniPeerMembers m;
            internal JniInstanceMethods(JniPeerMembers m) { this.m = m; }
            /// <summary>
            /// Returns an invalid reference, so no Java instance exists behind the peer.
            /// FinishCreateInstance does nothing.
            /// </summary>
            public unsafe JniObjectReference StartCreateInstance(string signature, Type declaringType, JniArgumentValue* args) { m.Call("<init>" + signature); return default; }
            public unsafe void FinishCreateInstance(string signature, IJavaPeerable self, JniArgumentValue* args) { }
            public unsafe void InvokeAbstractVoidMethod(string id, IJavaPeerable self, JniArgumentValue* args) => m.Call(id);
            public unsafe bool InvokeAbstractBooleanMethod(string id, IJavaPeerable self, JniArgumentValue* args) { m.Call(id); return false; }
            public unsafe JniObjectReference InvokeAbstractObjectMethod(string id, IJavaPeerable self, JniArgumentValue* args) { m.Call(id); return default; }
            public unsafe void InvokeVirtualVoidMethod(string id, IJavaPeerable self, JniArgumentValue* args) => m.Call(id);
            public unsafe bool InvokeVirtualBooleanMethod(string id, IJavaPeerable self, JniArgumentValue* args) { m.Call(id); return false; }
            public unsafe JniObjectReference InvokeVirtualObjectMethod(string id, IJavaPeerable self, JniArgumentValue* args) { m.Call(id); return default; }
        }
    }
}

namespace Android.Runtime
{
    using Java.Interop;

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) { Name = name; Signature = signature; Connector = connector; }
        public string Name { get; }
        public string Signature { get; }
        public string Connector { get; }
        public bool DoNotGenerateAcw { get; set; }
    }

    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public class XAPeerMembers : JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType) { }
    }

    /// <summary>JNI helpers; without a JVM every handle is zero and every value read is null.</summary>
    public static class JNIEnv
    {
        public static IntPtr NewString(string value) => IntPtr.Zero;
        /// <summary>
        /// Always null here, whatever the handle, whereas .NET for Android converts the
        /// java.lang.String behind the handle to managed text.
        /// </summary>
        public static string GetString(IntPtr handle, JniHandleOwnership transfer) => null;
        public static void DeleteLocalRef(IntPtr handle) { }
        public static IntPtr ToLocalJniHandle(Java.Lang.Object value) => value?.Handle ?? IntPtr.Zero;
        public static IntPtr ToLocalJniHandle(IJavaObject value) => value?.Handle ?? IntPtr.Zero;
        public static Array GetArray(IntPtr handle, JniHandleOwnership transfer, Type elementType) => null;
        public static IntPtr NewArray<T>(T[] array) => IntPtr.Zero;
    }

    public static class JNINativeWrapper
    {
        /// <summary>
        /// Returns the delegate unchanged, without the wrapper that .NET for Android adds to carry
        /// managed exceptions over to Java.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }
}

namespace Java.Lang
{
    using Android.Runtime;
    using Java.Interop;

    [Register("java/lang/Object", DoNotGenerateAcw = true)]
    public partial class Object : IJavaObject, IJavaPeerable
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));

        public Object() { }
        public Object(IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }

        public IntPtr Handle { get; private set; }
        public JniObjectReference PeerReference => new JniObjectReference(Handle);
        public virtual JniPeerMembers JniPeerMembers => _members;
        protected virtual IntPtr ThresholdClass => IntPtr.Zero;
        protected virtual Type ThresholdType => GetType();

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer) { Handle = value; }

        /// <summary>
        /// Always null here, whereas the real method returns the managed peer for a non-zero
        /// handle.
        /// </summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => null;
        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => null;

        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing) { }
    }
}

namespace Android.Runtime
{
    /// <summary>A java.util.HashMap seen from C#: as in .NET for Android, reading a missing key throws KeyNotFoundException.</summary>
    public class JavaDictionary<K, V> : Dictionary<K, V> { }
}
