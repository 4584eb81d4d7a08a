/*
 * Exposes a Java configuration class to .NET for Android code by forwarding every static property
 * and method to the matching Java static field or static method. All calls go through one shared
 * JniPeerMembers table, addressed by "name.signature" strings. Arguments are converted to JNI
 * values before each call: Java objects pass their handle, or IntPtr.Zero for null; strings become
 * fresh local references that are deleted in a finally block; primitives pass unchanged. Returned
 * local references go to a converter that takes ownership of them. No state is kept on the managed
 * side, so every read and write reaches the Java class directly.
 */
using System;
using System.ComponentModel;
using Android.Runtime;
using Java.Interop;

namespace Com.Umeng.Commonsdk {
	[Register ("com/umeng/commonsdk/UMConfigure", DoNotGenerateAcw = true)]
	public class UMConfigure : Java.Lang.Object {
		/// <summary>
		/// Binds to the Java class and looks up field and method IDs for the members below. Each
		/// key is the Java member name, a dot, then its JNI type signature, so a mismatch in either
		/// part is found only when that member is looked up.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/umeng/commonsdk/UMConfigure", typeof (UMConfigure));

		[Register ("AUTO_ACTIVITY_PAGE_COLLECTION")]
		public static global::Com.Umeng.Analytics.MobclickAgent.PageMode AutoActivityPageCollection {
			get {
				// GetObjectValue returns a new JNI local reference. Passing TransferLocalRef lets
				// GetObject take ownership and release it, so repeated reads do not pile up local
				// references.
				var value = _members.StaticFields.GetObjectValue ("AUTO_ACTIVITY_PAGE_COLLECTION.Lcom/umeng/analytics/MobclickAgent$PageMode;");
				return Java.Lang.Object.GetObject<global::Com.Umeng.Analytics.MobclickAgent.PageMode> (value.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// ToLocalJniHandle makes a fresh local reference for the value. It is deleted in
				// finally because, once SetValue stores it, the Java static field holds its own
				// reference.
				IntPtr nativeValue = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.StaticFields.SetValue ("AUTO_ACTIVITY_PAGE_COLLECTION.Lcom/umeng/analytics/MobclickAgent$PageMode;", new JniObjectReference (nativeValue));
				} finally {
					JNIEnv.DeleteLocalRef (nativeValue);
				}
			}
		}

		[Register ("isInit")]
		public static bool IsInit {
			// Reads and writes the Java static boolean directly, with nothing cached here, so a
			// write is seen by the Java code at once.
			get { return _members.StaticFields.GetBooleanValue ("isInit.Z"); }
			set { _members.StaticFields.SetValue ("isInit.Z", value); }
		}

		[Register ("sAppkey")]
		public static string SAppkey {
			get {
				var value = _members.StaticFields.GetObjectValue ("sAppkey.Ljava/lang/String;");
				// GetString copies the Java string into a managed string and, with
				// TransferLocalRef, frees the local reference that GetObjectValue returned.
				return JNIEnv.GetString (value.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// NewString builds a Java string from the managed value. Its local reference is
				// released in finally, whether SetValue returns or throws.
				IntPtr nativeValue = JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue ("sAppkey.Ljava/lang/String;", new JniObjectReference (nativeValue));
				} finally {
					JNIEnv.DeleteLocalRef (nativeValue);
				}
			}
		}

		[Register ("sChannel")]
		public static string SChannel {
			get {
				// Same read path as SAppkey: the local reference is converted and then released by
				// GetString.
				var value = _members.StaticFields.GetObjectValue ("sChannel.Ljava/lang/String;");
				return JNIEnv.GetString (value.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Same write path as SAppkey: a temporary Java string is stored, then its local
				// reference is deleted.
				IntPtr nativeValue = JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue ("sChannel.Ljava/lang/String;", new JniObjectReference (nativeValue));
				} finally {
					JNIEnv.DeleteLocalRef (nativeValue);
				}
			}
		}

		[Register ("umDebugLog")]
		public static global::Com.Umeng.Commonsdk.Debug.UMLog UmDebugLog {
			get {
				// The returned local reference is handed to GetObject, which wraps it and frees
				// it.
				var value = _members.StaticFields.GetObjectValue ("umDebugLog.Lcom/umeng/commonsdk/debug/UMLog;");
				return Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Debug.UMLog> (value.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// The local reference is deleted after the store, as in
				// AutoActivityPageCollection.
				IntPtr nativeValue = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.StaticFields.SetValue ("umDebugLog.Lcom/umeng/commonsdk/debug/UMLog;", new JniObjectReference (nativeValue));
				} finally {
					JNIEnv.DeleteLocalRef (nativeValue);
				}
			}
		}

		internal static IntPtr class_ref {
			// Raw class handle of the bound Java class for internal code that makes JNI calls
			// against the class. It is borrowed from _members and must not be deleted by the
			// caller.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// These three overrides give the Java.Lang.Object base class this binding's member table,
		/// Java class and managed type. All three come from the same _members, so they stay
		/// consistent with each other.
		/// </summary>
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object. The transfer argument tells the base class whether to
		/// take over the given reference or leave it with the caller.
		/// </summary>
		protected UMConfigure (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe UMConfigure () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a Java instance is already attached, so creating another one
			// is skipped.
			if (Handle != IntPtr.Zero)
				return;

			// GetType() is passed instead of the declared type so that a managed subclass is
			// created through its own Java type.
			var reference = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// The handle is attached before FinishCreateInstance runs the Java constructor, so the
			// managed object already owns the reference during that call.
			SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		public static unsafe bool InitStatus {
			// This is a Java method call, separate from the IsInit field above. Reading one does
			// not read the other.
			[Register ("getInitStatus", "()Z", "")]
			get { return _members.StaticMethods.InvokeBooleanMethod ("getInitStatus.()Z", null); }
		}

		public static unsafe bool IsDebugLog {
			// Calls the Java static method on every read. The null argument buffer matches the
			// empty signature.
			[Register ("isDebugLog", "()Z", "")]
			get { return _members.StaticMethods.InvokeBooleanMethod ("isDebugLog.()Z", null); }
		}

		[Register ("enableAzxSwitch", "(Z)V", "")]
		public static unsafe void EnableAzxSwitch (bool enable)
		{
			// A one-slot argument buffer on the stack. It is valid only until this method returns,
			// which is enough because the Java call finishes first.
			JniArgumentValue* args = stackalloc JniArgumentValue [1];
			args [0] = new JniArgumentValue (enable);
			_members.StaticMethods.InvokeVoidMethod ("enableAzxSwitch.(Z)V", args);
		}

		[Register ("enableIccidCollection", "(Z)V", "")]
		public static unsafe void EnableIccidCollection (bool enable)
		{
			// Same one-argument pattern as EnableAzxSwitch: the bool is passed as a JNI boolean.
			JniArgumentValue* args = stackalloc JniArgumentValue [1];
			args [0] = new JniArgumentValue (enable);
			_members.StaticMethods.InvokeVoidMethod ("enableIccidCollection.(Z)V", args);
		}

		[Register ("enableImeiCollection", "(Z)V", "")]
		public static unsafe void EnableImeiCollection (bool enable)
		{
			// Same one-argument pattern as EnableAzxSwitch, forwarding to its own Java method.
			JniArgumentValue* args = stackalloc JniArgumentValue [1];
			args [0] = new JniArgumentValue (enable);
			_members.StaticMethods.InvokeVoidMethod ("enableImeiCollection.(Z)V", args);
		}

		[Register ("enableImsiCollection", "(Z)V", "")]
		public static unsafe void EnableImsiCollection (bool enable)
		{
			// Same one-argument pattern as EnableAzxSwitch, forwarding to its own Java method.
			JniArgumentValue* args = stackalloc JniArgumentValue [1];
			args [0] = new JniArgumentValue (enable);
			_members.StaticMethods.InvokeVoidMethod ("enableImsiCollection.(Z)V", args);
		}

		[Register ("getOaid", "(Landroid/content/Context;Lcom/umeng/commonsdk/listener/OnGetOaidListener;)V", "")]
		public static unsafe void GetOaid (global::Android.Content.Context context, global::Com.Umeng.Commonsdk.Listener.IOnGetOaidListener listener)
		{
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [2];
				// A null context or listener becomes a Java null. A listener that does not derive
				// from Java.Lang.Object fails the cast with InvalidCastException before any Java
				// call is made.
				args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((Java.Lang.Object) context).Handle);
				args [1] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((Java.Lang.Object) listener).Handle);
				_members.StaticMethods.InvokeVoidMethod ("getOaid.(Landroid/content/Context;Lcom/umeng/commonsdk/listener/OnGetOaidListener;)V", args);
			} finally {
				// The raw handles above do not keep the wrappers alive. KeepAlive stops the
				// garbage collector from finalizing them, and so releasing their Java references,
				// until the call has returned.
				GC.KeepAlive (context);
				GC.KeepAlive (listener);
			}
		}

		[Register ("getTestDeviceInfo", "(Landroid/content/Context;)[Ljava/lang/String;", "")]
		public static unsafe string[] GetTestDeviceInfo (global::Android.Content.Context context)
		{
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [1];
				args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((Java.Lang.Object) context).Handle);
				var result = _members.StaticMethods.InvokeObjectMethod ("getTestDeviceInfo.(Landroid/content/Context;)[Ljava/lang/String;", args);
				// GetArray copies the returned Java String[] into a new managed string[] and
				// releases the returned local reference.
				return (string[]) JNIEnv.GetArray (result.Handle, JniHandleOwnership.TransferLocalRef, typeof (string));
			} finally {
				GC.KeepAlive (context);
			}
		}

		[Register ("getUMIDString", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetUMIDString (global::Android.Content.Context context)
		{
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [1];
				args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((Java.Lang.Object) context).Handle);
				var result = _members.StaticMethods.InvokeObjectMethod ("getUMIDString.(Landroid/content/Context;)Ljava/lang/String;", args);
				// The returned Java string is copied to a managed string and its local reference
				// is freed.
				return JNIEnv.GetString (result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (context);
			}
		}

		[Register ("getUmengZID", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetUmengZID (global::Android.Content.Context context)
		{
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [1];
				args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((Java.Lang.Object) context).Handle);
				var result = _members.StaticMethods.InvokeObjectMethod ("getUmengZID.(Landroid/content/Context;)Ljava/lang/String;", args);
				// Same conversion as GetUMIDString, applied to a different Java method.
				return JNIEnv.GetString (result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (context);
			}
		}

		[Register ("init", "(Landroid/content/Context;ILjava/lang/String;)V", "")]
		public static unsafe void Init (global::Android.Content.Context context, int deviceType, string pushSecret)
		{
			// The Java string is created before the try, so finally only ever deletes a reference
			// that exists.
			IntPtr nativePushSecret = JNIEnv.NewString (pushSecret);
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [3];
				args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((Java.Lang.Object) context).Handle);
				// deviceType is passed to Java unchanged; no range check is made here.
				args [1] = new JniArgumentValue (deviceType);
				args [2] = new JniArgumentValue (nativePushSecret);
				_members.StaticMethods.InvokeVoidMethod ("init.(Landroid/content/Context;ILjava/lang/String;)V", args);
			} finally {
				JNIEnv.DeleteLocalRef (nativePushSecret);
				GC.KeepAlive (context);
			}
		}

		[Register ("init", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;ILjava/lang/String;)V", "")]
		public static unsafe void Init (global::Android.Content.Context context, string appkey, string channel, int deviceType, string pushSecret)
		{
			// Three local references are created up front, and all three are deleted in finally
			// after the call, whether it returns or throws.
			IntPtr nativeAppkey = JNIEnv.NewString (appkey);
			IntPtr nativeChannel = JNIEnv.NewString (channel);
			IntPtr nativePushSecret = JNIEnv.NewString (pushSecret);
			try {
				// Slots must follow the JNI signature exactly: context, appkey, channel,
				// deviceType, pushSecret. The jvalue array carries no types, so a swapped slot is
				// not caught here.
				JniArgumentValue* args = stackalloc JniArgumentValue [5];
				args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((Java.Lang.Object) context).Handle);
				args [1] = new JniArgumentValue (nativeAppkey);
				args [2] = new JniArgumentValue (nativeChannel);
				args [3] = new JniArgumentValue (deviceType);
				args [4] = new JniArgumentValue (nativePushSecret);
				_members.StaticMethods.InvokeVoidMethod ("init.(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;ILjava/lang/String;)V", args);
			} finally {
				JNIEnv.DeleteLocalRef (nativeAppkey);
				JNIEnv.DeleteLocalRef (nativeChannel);
				JNIEnv.DeleteLocalRef (nativePushSecret);
				GC.KeepAlive (context);
			}
		}

		[Register ("needSendZcfgEnv", "(Landroid/content/Context;)Z", "")]
		public static unsafe bool NeedSendZcfgEnv (global::Android.Content.Context context)
		{
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [1];
				args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((Java.Lang.Object) context).Handle);
				// Returns the Java boolean. The finally block still runs after that value is
				// computed.
				return _members.StaticMethods.InvokeBooleanMethod ("needSendZcfgEnv.(Landroid/content/Context;)Z", args);
			} finally {
				GC.KeepAlive (context);
			}
		}

		[Register ("preInit", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static unsafe void PreInit (global::Android.Content.Context context, string appkey, string channel)
		{
			// Two Java strings are created before the try and deleted together in finally.
			IntPtr nativeAppkey = JNIEnv.NewString (appkey);
			IntPtr nativeChannel = JNIEnv.NewString (channel);
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [3];
				args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((Java.Lang.Object) context).Handle);
				args [1] = new JniArgumentValue (nativeAppkey);
				args [2] = new JniArgumentValue (nativeChannel);
				_members.StaticMethods.InvokeVoidMethod ("preInit.(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)V", args);
			} finally {
				JNIEnv.DeleteLocalRef (nativeAppkey);
				JNIEnv.DeleteLocalRef (nativeChannel);
				GC.KeepAlive (context);
			}
		}

		[Register ("registerActionInfo", "(Lcom/umeng/ccg/ActionInfo;)V", "")]
		public static unsafe void RegisterActionInfo (global::Com.Umeng.Ccg.IActionInfo actionInfo)
		{
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [1];
				// A null actionInfo becomes a Java null. Implementations must derive from
				// Java.Lang.Object or this cast throws.
				args [0] = new JniArgumentValue (actionInfo == null ? IntPtr.Zero : ((Java.Lang.Object) actionInfo).Handle);
				_members.StaticMethods.InvokeVoidMethod ("registerActionInfo.(Lcom/umeng/ccg/ActionInfo;)V", args);
			} finally {
				GC.KeepAlive (actionInfo);
			}
		}

		[Register ("resetStorePath", "()V", "")]
		public static unsafe void ResetStorePath ()
		{
			// The method takes no arguments, so null replaces the argument buffer.
			_members.StaticMethods.InvokeVoidMethod ("resetStorePath.()V", null);
		}

		[Register ("resetStorePrefix", "(Ljava/lang/String;)V", "")]
		public static unsafe void ResetStorePrefix (string prefix)
		{
			// The prefix becomes a temporary Java string that is freed once the call completes.
			IntPtr nativePrefix = JNIEnv.NewString (prefix);
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [1];
				args [0] = new JniArgumentValue (nativePrefix);
				_members.StaticMethods.InvokeVoidMethod ("resetStorePrefix.(Ljava/lang/String;)V", args);
			} finally {
				JNIEnv.DeleteLocalRef (nativePrefix);
			}
		}

		[Register ("setDomain", "(Ljava/lang/String;)V", "")]
		public static unsafe void SetDomain (string domain)
		{
			// The domain becomes a temporary Java string that is freed once the call completes.
			IntPtr nativeDomain = JNIEnv.NewString (domain);
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [1];
				args [0] = new JniArgumentValue (nativeDomain);
				_members.StaticMethods.InvokeVoidMethod ("setDomain.(Ljava/lang/String;)V", args);
			} finally {
				JNIEnv.DeleteLocalRef (nativeDomain);
			}
		}

		[Register ("setEncryptEnabled", "(Z)V", "")]
		public static unsafe void SetEncryptEnabled (bool enabled)
		{
			// One bool argument, passed the same way as in EnableAzxSwitch.
			JniArgumentValue* args = stackalloc JniArgumentValue [1];
			args [0] = new JniArgumentValue (enabled);
			_members.StaticMethods.InvokeVoidMethod ("setEncryptEnabled.(Z)V", args);
		}

		[Register ("setLogEnabled", "(Z)V", "")]
		public static unsafe void SetLogEnabled (bool enabled)
		{
			// One bool argument, passed the same way as in EnableAzxSwitch.
			JniArgumentValue* args = stackalloc JniArgumentValue [1];
			args [0] = new JniArgumentValue (enabled);
			_members.StaticMethods.InvokeVoidMethod ("setLogEnabled.(Z)V", args);
		}

		[Register ("setProcessEvent", "(Z)V", "")]
		public static unsafe void SetProcessEvent (bool enabled)
		{
			// One bool argument, passed the same way as in EnableAzxSwitch.
			JniArgumentValue* args = stackalloc JniArgumentValue [1];
			args [0] = new JniArgumentValue (enabled);
			_members.StaticMethods.InvokeVoidMethod ("setProcessEvent.(Z)V", args);
		}

		[Register ("shouldCollectAid", "()Z", "")]
		public static unsafe bool ShouldCollectAid ()
		{
			// This and each of the following no-argument queries makes a fresh Java call; results
			// are never cached on the managed side.
			return _members.StaticMethods.InvokeBooleanMethod ("shouldCollectAid.()Z", null);
		}

		[Register ("shouldCollectIccid", "()Z", "")]
		public static unsafe bool ShouldCollectIccid ()
		{
			return _members.StaticMethods.InvokeBooleanMethod ("shouldCollectIccid.()Z", null);
		}

		[Register ("shouldCollectImei", "()Z", "")]
		public static unsafe bool ShouldCollectImei ()
		{
			return _members.StaticMethods.InvokeBooleanMethod ("shouldCollectImei.()Z", null);
		}

		[Register ("shouldCollectImsi", "()Z", "")]
		public static unsafe bool ShouldCollectImsi ()
		{
			return _members.StaticMethods.InvokeBooleanMethod ("shouldCollectImsi.()Z", null);
		}

		[Register ("shouldOutput", "()Z", "")]
		public static unsafe bool ShouldOutput ()
		{
			return _members.StaticMethods.InvokeBooleanMethod ("shouldOutput.()Z", null);
		}

		[Register ("submitPolicyGrantResult", "(Landroid/content/Context;Z)V", "")]
		public static unsafe void SubmitPolicyGrantResult (global::Android.Content.Context context, bool granted)
		{
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [2];
				// granted goes in slot 1 after context, matching the (Context, boolean) signature.
				args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((Java.Lang.Object) context).Handle);
				args [1] = new JniArgumentValue (granted);
				_members.StaticMethods.InvokeVoidMethod ("submitPolicyGrantResult.(Landroid/content/Context;Z)V", args);
			} finally {
				// Keeps the context wrapper reachable until the Java call has finished with its
				// handle.
				GC.KeepAlive (context);
			}
		}
	}
}
