/*
 * Exposes a Java share-content class to managed code as an Android peer object. Each public member
 * packs its arguments into JNI values, calls the matching Java method through the shared _members
 * table, and turns the returned reference back into a managed string or object. For each virtual
 * Java method there is also a static callback pair: a lazily cached delegate and an n_ entry
 * point. Java uses this pair to reach a managed override; the entry point looks up the managed
 * instance from the raw handle and calls the public member. Every path relies on _members, which
 * ties the Java class name to this type and supplies the class handle and the method lookups.
 */
namespace Com.Umeng.Socialize.Media {
	
	
	// Metadata.xml XPath class reference: path="/api/package[@name='com.umeng.socialize.media']/class[@name='WeiXinShareContent']"
	[global::Android.Runtime.Register("com/umeng/socialize/media/WeiXinShareContent", DoNotGenerateAcw=true)]
	public class WeiXinShareContent : global::Com.Umeng.Socialize.Media.SimpleShareContent {
		
		/// <summary>
		/// Gives the JNI handle of the Java class that _members resolves; new hides the base
		/// class's class_ref, so code inside this type sees this class rather than the base one.
		/// </summary>
		internal new static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		
		/// <summary>
		/// Returns _members so that inherited peer code looks up fields and methods on this Java
		/// class instead of on the base class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}
		
		/// <summary>
		/// Reports this type's Java class handle as the threshold class to the base peer code,
		/// consistent with class_ref.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override nint ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		
		/// <summary>
		/// Reports the managed type registered in _members as the threshold type, paired with
		/// ThresholdClass.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}
		
		/// <summary>
		/// Wraps an existing Java object; transfer decides whether this peer takes over the given
		/// reference or leaves it with the caller.
		/// </summary>
		protected WeiXinShareContent (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.umeng.socialize.media']/class[@name='WeiXinShareContent']/constructor[@name='WeiXinShareContent' and count(parameter)=1 and parameter[1][@type='com.umeng.socialize.ShareContent']]"
		[global::Android.Runtime.Register (".ctor", "(Lcom/umeng/socialize/ShareContent;)V", "")]
		public unsafe WeiXinShareContent (global::Com.Umeng.Socialize.ShareContent? shareContent) : base (((global::System.IntPtr)0), global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already bound to this peer, so creating a
			// second one is skipped.
			if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
				return;
			
			try {
				// One argument slot on the stack; a null shareContent is sent as a null Java
				// reference (IntPtr.Zero).
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((shareContent == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) shareContent).Handle);
				// The runtime type is passed rather than typeof(WeiXinShareContent), so a derived
				// managed type is taken into account when the Java instance is created.
				var __rm = _members.InstanceMethods.StartCreateInstance ("(Lcom/umeng/socialize/ShareContent;)V", ((object) this).GetType (), __args);
				// The handle is set before FinishCreateInstance so the Java constructor runs on
				// the object already bound to this peer; TransferLocalRef makes the peer own that
				// local reference.
				SetHandle (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/umeng/socialize/ShareContent;)V", this, __args);
			} finally {
				// Keeps shareContent reachable until the native call is done, so its handle stays
				// valid while Java uses it.
				global::System.GC.KeepAlive (shareContent);
			}
		}
		
		/// <summary>
		/// Cached callback delegate for isBySystem, built on first request by GetIsBySystemHandler
		/// and reused afterwards.
		/// </summary>
		static global::System.Delegate? cb_isBySystem_IsBySystem_Z;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on IsBySystem; the runtime calls it when binding the
		/// Java native method to the managed entry point.
		/// </summary>
		static global::System.Delegate GetIsBySystemHandler ()
		{
			if (cb_isBySystem_IsBySystem_Z == null)
				cb_isBySystem_IsBySystem_Z = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsBySystem);
			return cb_isBySystem_IsBySystem_Z;
		}
		
		/// <summary>
		/// Entry point Java calls; DoNotTransfer leaves the reference with Java, and reading
		/// IsBySystem lets a managed override supply the answer.
		/// </summary>
		static bool n_IsBySystem (nint jnienv, nint native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Umeng.Socialize.Media.WeiXinShareContent> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.IsBySystem;
		}
#pragma warning restore 0169
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.socialize.media']/class[@name='WeiXinShareContent']/method[@name='isBySystem' and count(parameter)=0]"
		public virtual unsafe bool IsBySystem {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.socialize.media']/class[@name='WeiXinShareContent']/method[@name='isBySystem' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isBySystem", "()Z", "GetIsBySystemHandler")]
			get {
				// Lookup key made of the Java method name plus its JNI signature: "()Z" means no
				// parameters and a boolean result.
				const string __id = "isBySystem.()Z";
				try {
					// Virtual dispatch, so a Java-side override runs; null because the method
					// takes no arguments.
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached callback delegate for getFileUri, filled lazily by the handler below.
		/// </summary>
		static global::System.Delegate? cb_getFileUri_GetFileUri_Landroid_content_Context_Ljava_io_File_Ljava_lang_String__Ljava_lang_String_;
#pragma warning disable 0169
		static global::System.Delegate GetGetFileUri_Landroid_content_Context_Ljava_io_File_Ljava_lang_String_Handler ()
		{
			if (cb_getFileUri_GetFileUri_Landroid_content_Context_Ljava_io_File_Ljava_lang_String__Ljava_lang_String_ == null)
				cb_getFileUri_GetFileUri_Landroid_content_Context_Ljava_io_File_Ljava_lang_String__Ljava_lang_String_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_L) n_GetFileUri_Landroid_content_Context_Ljava_io_File_Ljava_lang_String_);
			return cb_getFileUri_GetFileUri_Landroid_content_Context_Ljava_io_File_Ljava_lang_String__Ljava_lang_String_;
		}
		
		/// <summary>
		/// Turns the three raw handles into a context, a file and a string, calls the managed
		/// GetFileUri, and hands Java a new local string reference holding the result.
		/// </summary>
		static nint n_GetFileUri_Landroid_content_Context_Ljava_io_File_Ljava_lang_String_ (nint jnienv, nint native__this, nint native_context, nint native_file, nint native_fileProvider)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Umeng.Socialize.Media.WeiXinShareContent> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var file = global::Java.Lang.Object.GetObject<global::Java.IO.File> (native_file, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var fileProvider = global::Android.Runtime.JNIEnv.GetString (native_fileProvider, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			string __ret = __this.GetFileUri (context, file, fileProvider);
			return global::Android.Runtime.JNIEnv.NewString (__ret);
		}
#pragma warning restore 0169
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.socialize.media']/class[@name='WeiXinShareContent']/method[@name='getFileUri' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.io.File'] and parameter[3][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getFileUri", "(Landroid/content/Context;Ljava/io/File;Ljava/lang/String;)Ljava/lang/String;", "GetGetFileUri_Landroid_content_Context_Ljava_io_File_Ljava_lang_String_Handler")]
		public virtual unsafe string GetFileUri (global::Android.Content.Context? context, global::Java.IO.File? file, string? fileProvider)
		{
			// Creates a Java string for fileProvider; the finally block always deletes this local
			// reference, even if the call throws.
			nint native_fileProvider = global::Android.Runtime.JNIEnv.NewString (fileProvider);
			const string __id = "getFileUri.(Landroid/content/Context;Ljava/io/File;Ljava/lang/String;)Ljava/lang/String;";
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				// Null context or file are sent as null Java references rather than failing on the
				// managed side.
				__args [0] = new global::Java.Interop.JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue ((file == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				__args [2] = new global::Java.Interop.JniArgumentValue (native_fileProvider);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Copies the returned Java string into a managed string; TransferLocalRef releases
				// the local reference afterwards.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_fileProvider);
				// Keeps context and file alive until Java has finished with their handles.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (file);
			}
		}

		/// <summary>
		/// Cached callback delegate for getWxMediaMessage, filled lazily by the handler below.
		/// </summary>
		static global::System.Delegate? cb_getWxMediaMessage_GetWxMediaMessage_Landroid_content_Context_ZLjava_lang_String__Lcom_tencent_mm_opensdk_modelmsg_WXMediaMessage_;
#pragma warning disable 0169
		static global::System.Delegate GetGetWxMediaMessage_Landroid_content_Context_ZLjava_lang_String_Handler ()
		{
			if (cb_getWxMediaMessage_GetWxMediaMessage_Landroid_content_Context_ZLjava_lang_String__Lcom_tencent_mm_opensdk_modelmsg_WXMediaMessage_ == null)
				cb_getWxMediaMessage_GetWxMediaMessage_Landroid_content_Context_ZLjava_lang_String__Lcom_tencent_mm_opensdk_modelmsg_WXMediaMessage_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZL_L) n_GetWxMediaMessage_Landroid_content_Context_ZLjava_lang_String_);
			return cb_getWxMediaMessage_GetWxMediaMessage_Landroid_content_Context_ZLjava_lang_String__Lcom_tencent_mm_opensdk_modelmsg_WXMediaMessage_;
		}
		
		/// <summary>
		/// The boolean arrives as a plain bool with no handle to resolve; the managed result goes
		/// back to Java through ToLocalJniHandle as a local reference.
		/// </summary>
		static nint n_GetWxMediaMessage_Landroid_content_Context_ZLjava_lang_String_ (nint jnienv, nint native__this, nint native_context, bool useFileProvider, nint native_fileProvider)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Umeng.Socialize.Media.WeiXinShareContent> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var fileProvider = global::Android.Runtime.JNIEnv.GetString (native_fileProvider, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var __ret = __this.GetWxMediaMessage (context, useFileProvider, fileProvider);
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.socialize.media']/class[@name='WeiXinShareContent']/method[@name='getWxMediaMessage' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='boolean'] and parameter[3][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getWxMediaMessage", "(Landroid/content/Context;ZLjava/lang/String;)Lcom/tencent/mm/opensdk/modelmsg/WXMediaMessage;", "GetGetWxMediaMessage_Landroid_content_Context_ZLjava_lang_String_Handler")]
		public virtual unsafe global::Com.Tencent.MM.Opensdk.Modelmsg.WXMediaMessage? GetWxMediaMessage (global::Android.Content.Context? context, bool useFileProvider, string? fileProvider)
		{
			// Local Java string for fileProvider, freed in the finally block after the call.
			nint native_fileProvider = global::Android.Runtime.JNIEnv.NewString (fileProvider);
			const string __id = "getWxMediaMessage.(Landroid/content/Context;ZLjava/lang/String;)Lcom/tencent/mm/opensdk/modelmsg/WXMediaMessage;";
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// The boolean goes directly into its JNI slot and needs no reference cleanup.
				__args [1] = new global::Java.Interop.JniArgumentValue (useFileProvider);
				__args [2] = new global::Java.Interop.JniArgumentValue (native_fileProvider);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned Java object and takes over its local reference; a null Java
				// result gives null, which is why the return type is nullable.
				return global::Java.Lang.Object.GetObject<global::Com.Tencent.MM.Opensdk.Modelmsg.WXMediaMessage> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_fileProvider);
				global::System.GC.KeepAlive (context);
			}
		}
		
		/// <summary>
		/// One instance per type binds the JNI class name to this managed type; class_ref, the
		/// threshold properties, the constructor and every method call above go through it.
		/// </summary>
		private static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/umeng/socialize/media/WeiXinShareContent", typeof (WeiXinShareContent));
	}
}
