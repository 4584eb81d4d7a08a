/*
 * Wraps Java objects that implement the Java interfaces OnGetOaidListener and UInterface so that
 * managed code can call them through JNI. Each invoker class keeps a static JniPeerMembers table
 * keyed by the Java type name, and its threshold properties and method calls all look up the class
 * and methods through it. Outgoing calls turn managed strings into JNI local references, pass them
 * in a stack-allocated argument array to the abstract Java method named by a signature string, and
 * release them in finally. Incoming calls arrive at the static n_ methods, which find the managed
 * peer for the Java object, convert the string handles, and forward to the interface method.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Umeng.Commonsdk.Listener
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.umeng.commonsdk.listener']/interface[@name='OnGetOaidListener']"
	[Register ("com/umeng/commonsdk/listener/OnGetOaidListener", DoNotGenerateAcw=true)]
	internal class IOnGetOaidListenerInvoker : global::Java.Lang.Object, global::Com.Umeng.Commonsdk.Listener.IOnGetOaidListener {
		/// <summary>
		/// Returns the JNI handle of the Java interface class, taken from the shared members table.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members_com_umeng_commonsdk_listener_OnGetOaidListener.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// This and ThresholdType report the interface's Java class and managed type from the same
		/// table, so the base class resolves members against OnGetOaidListener itself.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members_com_umeng_commonsdk_listener_OnGetOaidListener.JniPeerType.PeerReference.Handle; }
		}


		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members_com_umeng_commonsdk_listener_OnGetOaidListener.ManagedPeerType; }
		}

		/// <summary>
		/// The transfer value says whether this wrapper takes over the JNI reference behind the
		/// handle or leaves it with the caller.
		/// </summary>
		public IOnGetOaidListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		static Delegate cb_onGetOaid_OnGetOaid_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetOnGetOaid_Ljava_lang_String_Handler ()
		{
			// Builds the wrapper delegate on first request and returns the cached instance on
			// every later call.
			if (cb_onGetOaid_OnGetOaid_Ljava_lang_String_ == null)
				cb_onGetOaid_OnGetOaid_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnGetOaid_Ljava_lang_String_);
			return cb_onGetOaid_OnGetOaid_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry point for a call from Java. DoNotTransfer is used because the caller still owns
		/// these handles, so nothing is freed here. The ! on p0 only silences the nullable warning
		/// and performs no null check.
		/// </summary>
		static void n_OnGetOaid_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Umeng.Commonsdk.Listener.IOnGetOaidListener __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Listener.IOnGetOaidListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnGetOaid (p0!);
		}
#pragma warning restore 0169

		/// <summary>
		/// The type name uses the slash-separated JNI form and must match the Java interface
		/// exactly, or the class lookup fails.
		/// </summary>
		static readonly JniPeerMembers _members_com_umeng_commonsdk_listener_OnGetOaidListener = new XAPeerMembers ("com/umeng/commonsdk/listener/OnGetOaidListener", typeof (IOnGetOaidListenerInvoker));

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members_com_umeng_commonsdk_listener_OnGetOaidListener; }
		}

		public unsafe void OnGetOaid (string? p0)
		{
			// Creates a JNI local reference for the string. It has to be deleted, because local
			// references are limited per native frame.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// The "name.(descriptor)V" string picks the Java method by name and signature, and
				// the call is dispatched on the wrapped Java object.
				_members_com_umeng_commonsdk_listener_OnGetOaidListener.InstanceMethods.InvokeAbstractVoidMethod ("onGetOaid.(Ljava/lang/String;)V", this, __args);
			} finally {
				// Runs even when the Java call throws, so the local reference is always released
				// once the try block has been entered.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

	}
}

namespace Com.Umeng.Commonsdk.Debug
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.umeng.commonsdk.debug']/interface[@name='UInterface']"
	[Register ("com/umeng/commonsdk/debug/UInterface", DoNotGenerateAcw=true)]
	internal class IUInterfaceInvoker : global::Java.Lang.Object, global::Com.Umeng.Commonsdk.Debug.IUInterface {
		static IntPtr java_class_ref {
			get { return _members_com_umeng_commonsdk_debug_UInterface.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members_com_umeng_commonsdk_debug_UInterface.JniPeerType.PeerReference.Handle; }
		}


		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members_com_umeng_commonsdk_debug_UInterface.ManagedPeerType; }
		}

		public IUInterfaceInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		static Delegate cb_log_Log_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetLog_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_log_Log_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_log_Log_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Log_Ljava_lang_String_Ljava_lang_String_);
			return cb_log_Log_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Works the same way as the listener's entry point, but with two string handles, both
		/// borrowed from the caller.
		/// </summary>
		static void n_Log_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Umeng.Commonsdk.Debug.IUInterface __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Debug.IUInterface> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = global::Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.Log (p0!, p1!);
		}
#pragma warning restore 0169

		/// <summary>
		/// This members table serves only UInterface and is separate from the listener's table
		/// above.
		/// </summary>
		static readonly JniPeerMembers _members_com_umeng_commonsdk_debug_UInterface = new XAPeerMembers ("com/umeng/commonsdk/debug/UInterface", typeof (IUInterfaceInvoker));

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members_com_umeng_commonsdk_debug_UInterface; }
		}

		public unsafe void Log (string? p0, string? p1)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The two strings are converted in argument order, and each gets its own local
			// reference.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				_members_com_umeng_commonsdk_debug_UInterface.InstanceMethods.InvokeAbstractVoidMethod ("log.(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				// Both local references are released here after the call, whether it returned
				// normally or threw.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

	}
}
