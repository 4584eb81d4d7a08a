/*
 * Lets managed code call a Java object that implements the ActionInfo interface through JNI, and
 * lets Java call managed implementations of that interface. Each of the four interface methods has
 * two paths. The public instance method packs its arguments into a stack-allocated JNI argument
 * array and invokes the abstract Java method by its JNI signature string. The static n_ callback,
 * handed out through a lazily created delegate, turns raw JNI handles back into managed objects
 * and calls the managed implementation. Both paths rely on the static peer-members table declared
 * at the end of the class.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Umeng.Ccg {
	/// <summary>
	/// Maps this type to the Java class name; DoNotGenerateAcw means no Java callable wrapper is
	/// generated for it.
	/// </summary>
	[global::Android.Runtime.Register ("com/umeng/ccg/ActionInfo", DoNotGenerateAcw=true)]
	internal class IActionInfoInvoker : global::Java.Lang.Object, IActionInfo {
		/// <summary>
		/// Reads the same Java class handle that ThresholdClass returns, from the shared members
		/// table.
		/// </summary>
		static IntPtr java_class_ref => _members_com_umeng_ccg_ActionInfo.JniPeerType.PeerReference.Handle;

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[EditorBrowsable (EditorBrowsableState.Advanced)]
			get { return _members_com_umeng_ccg_ActionInfo; }
		}

		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// Reports the Java class that this peer belongs to, taken from the shared members
			// table.
			get { return _members_com_umeng_ccg_ActionInfo.JniPeerType.PeerReference.Handle; }
		}

		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// Reports the managed type registered with the shared members table, alongside the
			// Java class above.
			get { return _members_com_umeng_ccg_ActionInfo.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing JNI handle; transfer says whether this wrapper takes over ownership of
		/// that reference or leaves it with the caller.
		/// </summary>
		public IActionInfoInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		static Delegate? cb_getModule_GetModule_Landroid_content_Context__Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetModule_Landroid_content_Context_Handler ()
		{
			// The delegate is built once and stored in the static field, so later requests for the
			// handler return the same instance.
			if (cb_getModule_GetModule_Landroid_content_Context__Ljava_lang_String_ is null)
				cb_getModule_GetModule_Landroid_content_Context__Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetModule_Landroid_content_Context_);
			return cb_getModule_GetModule_Landroid_content_Context__Ljava_lang_String_;
		}

		static IntPtr n_GetModule_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer is used because these references belong to the calling Java frame, so
			// the managed wrappers must not release them.
			global::Com.Umeng.Ccg.IActionInfo __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Ccg.IActionInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Content.Context? p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			// NewString creates a new Java string whose local reference is returned to Java as the
			// method result.
			return JNIEnv.NewString (__this.GetModule (p0));
		}
#pragma warning restore 0169

		public unsafe string GetModule (global::Android.Content.Context? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context is passed as IntPtr.Zero, which Java receives as null.
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object?) p0) is null ? IntPtr.Zero : ((global::Java.Lang.Object?) p0)!.Handle);
				var __rm = _members_com_umeng_ccg_ActionInfo.InstanceMethods.InvokeAbstractObjectMethod ("getModule.(Landroid/content/Context;)Ljava/lang/String;", this, __args);
				// TransferLocalRef lets the conversion take over and release the returned local
				// reference; the ! only silences nullable warnings and does not check the value.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Keeps p0 reachable until the Java call has returned, so its handle stays valid
				// for the whole call.
				GC.KeepAlive (p0);
			}
		}

		static Delegate? cb_getSupportAction_GetSupportAction_Landroid_content_Context__arrayLjava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetSupportAction_Landroid_content_Context_Handler ()
		{
			if (cb_getSupportAction_GetSupportAction_Landroid_content_Context__arrayLjava_lang_String_ is null)
				cb_getSupportAction_GetSupportAction_Landroid_content_Context__arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetSupportAction_Landroid_content_Context_);
			return cb_getSupportAction_GetSupportAction_Landroid_content_Context__arrayLjava_lang_String_;
		}

		static IntPtr n_GetSupportAction_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Umeng.Ccg.IActionInfo __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Ccg.IActionInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Content.Context? p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			// NewArray builds a Java String[] from the managed array returned by the
			// implementation.
			return JNIEnv.NewArray (__this.GetSupportAction (p0));
		}
#pragma warning restore 0169

		public unsafe string[]? GetSupportAction (global::Android.Content.Context? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object?) p0) is null ? IntPtr.Zero : ((global::Java.Lang.Object?) p0)!.Handle);
				var __rm = _members_com_umeng_ccg_ActionInfo.InstanceMethods.InvokeAbstractObjectMethod ("getSupportAction.(Landroid/content/Context;)[Ljava/lang/String;", this, __args);
				// GetArray converts the returned Java String[] into a managed string[], with
				// typeof(string) selecting the element conversion, and takes over the local
				// reference.
				return (string[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (string));
			} finally {
				GC.KeepAlive (p0);
			}
		}

		static Delegate? cb_getSwitchState_GetSwitchState_Landroid_content_Context_Ljava_lang_String__Z;
#pragma warning disable 0169
		static Delegate GetGetSwitchState_Landroid_content_Context_Ljava_lang_String_Handler ()
		{
			if (cb_getSwitchState_GetSwitchState_Landroid_content_Context_Ljava_lang_String__Z is null)
				cb_getSwitchState_GetSwitchState_Landroid_content_Context_Ljava_lang_String__Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_GetSwitchState_Landroid_content_Context_Ljava_lang_String_);
			return cb_getSwitchState_GetSwitchState_Landroid_content_Context_Ljava_lang_String__Z;
		}

		static bool n_GetSwitchState_Landroid_content_Context_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Umeng.Ccg.IActionInfo __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Ccg.IActionInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Content.Context? p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The jstring is read without taking ownership, because the calling Java frame still
			// owns it.
			string? p1 = Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer)!;
			bool __ret = __this.GetSwitchState (p0, p1);
			return __ret;
		}
#pragma warning restore 0169

		public unsafe bool GetSwitchState (global::Android.Content.Context? p0, string? p1)
		{
			// The Java string is created before the try block so that the finally block can delete
			// its local reference whether or not the call throws.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object?) p0) is null ? IntPtr.Zero : ((global::Java.Lang.Object?) p0)!.Handle);
				__args [1] = new JniArgumentValue (native_p1);
				// The trailing Z in the signature marks a boolean return, which is why the boolean
				// invoke variant is used here.
				return _members_com_umeng_ccg_ActionInfo.InstanceMethods.InvokeAbstractBooleanMethod ("getSwitchState.(Landroid/content/Context;Ljava/lang/String;)Z", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				GC.KeepAlive (p0);
			}
		}

		static Delegate? cb_onCommand_OnCommand_Landroid_content_Context_Ljava_lang_String_Ljava_lang_Object__V;
#pragma warning disable 0169
		static Delegate GetOnCommand_Landroid_content_Context_Ljava_lang_String_Ljava_lang_Object_Handler ()
		{
			if (cb_onCommand_OnCommand_Landroid_content_Context_Ljava_lang_String_Ljava_lang_Object__V is null)
				cb_onCommand_OnCommand_Landroid_content_Context_Ljava_lang_String_Ljava_lang_Object__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_OnCommand_Landroid_content_Context_Ljava_lang_String_Ljava_lang_Object_);
			return cb_onCommand_OnCommand_Landroid_content_Context_Ljava_lang_String_Ljava_lang_Object__V;
		}

		static void n_OnCommand_Landroid_content_Context_Ljava_lang_String_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Umeng.Ccg.IActionInfo __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Ccg.IActionInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Content.Context? p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Object? p2 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p2, JniHandleOwnership.DoNotTransfer);
			// The method is void, so nothing is handed back to Java.
			__this.OnCommand (p0, p1, p2);
		}
#pragma warning restore 0169

		public unsafe void OnCommand (global::Android.Content.Context? p0, string? p1, global::Java.Lang.Object? p2)
		{
			// The same pattern as GetSwitchState applies: the string is converted first and its
			// local reference is always freed in finally.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object?) p0) is null ? IntPtr.Zero : ((global::Java.Lang.Object?) p0)!.Handle);
				__args [1] = new JniArgumentValue (native_p1);
				// The object argument follows the same rule as the context: null becomes
				// IntPtr.Zero.
				__args [2] = new JniArgumentValue (((global::Java.Lang.Object?) p2) is null ? IntPtr.Zero : ((global::Java.Lang.Object?) p2)!.Handle);
				_members_com_umeng_ccg_ActionInfo.InstanceMethods.InvokeAbstractVoidMethod ("onCommand.(Landroid/content/Context;Ljava/lang/String;Ljava/lang/Object;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				GC.KeepAlive (p0);
				// Both object arguments are kept alive until the Java call has finished, because
				// only their raw handles were passed.
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Shared table that binds the JNI class name to this invoker type. Every Invoke call and
		/// both threshold properties use it to find the Java class and to look up methods by their
		/// signature strings.
		/// </summary>
		static readonly JniPeerMembers _members_com_umeng_ccg_ActionInfo = new XAPeerMembers ("com/umeng/ccg/ActionInfo", typeof (IActionInfoInvoker));
	}
}
