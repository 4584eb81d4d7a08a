/*
 * Binds the Java class com/umeng/socialize/handler/UMWXHandler, a subclass of the SSO handler, in
 * two directions. Outward, each public or protected member looks up its Java method by JNI
 * signature in one static member table and invokes it virtually, passing reference arguments as
 * handles. Inward, each Register attribute names a Get...Handler method, which builds and caches a
 * delegate to a static n_... callback. When Java calls that method, the callback recovers the
 * managed instance from its handle and calls the virtual member, so a managed override runs
 * instead. The parameterless constructor creates the Java object only when no handle exists yet.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Umeng.Socialize.Handler
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.umeng.socialize.handler']/class[@name='UMWXHandler']"
    [global::Android.Runtime.RegisterAttribute ("com/umeng/socialize/handler/UMWXHandler", DoNotGenerateAcw=true)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2036:RequiresUnreferencedCode", Justification = ".NET Android only supports static registration.")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = ".NET Android only supports static registration.")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2070:UnrecognizedReflectionPattern", Justification = ".NET Android only supports static registration.")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2075:UnrecognizedReflectionPattern", Justification = ".NET Android only supports static registration.")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2076:UnrecognizedReflectionPattern", Justification = ".NET Android only supports static registration.")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL3050:RequiresDynamicCode", Justification = ".NET Android only supports static registration.")]
    public class UMWXHandler : global::Com.Umeng.Socialize.Handler.UMSSOHandler {
        /// <summary>
        /// A single table shared by all instances. It is keyed by the Java class name and paired
        /// with UMWXHandler as the managed type that matches that class exactly.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/umeng/socialize/handler/UMWXHandler", typeof (UMWXHandler));
        
        internal static IntPtr class_ref {
            // The JNI class handle from the table, for other binding code that needs the Java
            // class itself.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }
        
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }
        
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            // Together with ThresholdType, this lets the runtime tell a plain UMWXHandler from a
            // managed subclass of it.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }
        
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }
        
        /// <summary>
        /// Stays null until Java first asks for the getVersion handler. After that, the same
        /// delegate is handed out on every request.
        /// </summary>
        static Delegate? cb_getVersion;
#pragma warning disable 0169
        static Delegate GetGetVersionHandler ()
        {
            // The check is not locked. Two threads racing here may each build a delegate, and the
            // last assignment is the one kept.
            if (cb_getVersion == null)
                cb_getVersion = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetVersion);
            return cb_getVersion;
        }
        
        /// <summary>
        /// Entry point Java calls for getVersion. jnienv is the calling thread's JNI environment
        /// and native__this is the Java object.
        /// </summary>
        static IntPtr n_GetVersion (IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer because the reference belongs to the Java caller. The lookup returns
            // the existing managed peer or creates a wrapper. The ! assumes the lookup succeeds.
            global::Com.Umeng.Socialize.Handler.UMWXHandler __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Socialize.Handler.UMWXHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Calls the virtual property, so a managed override is what Java sees. NewString hands
            // Java a new local reference; a null Version becomes a zero handle, meaning Java null.
            return JNIEnv.NewString (__this.Version);
        }
#pragma warning restore 0169
        
        public override unsafe string? Version {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.socialize.handler']/class[@name='UMWXHandler']/method[@name='getVersion' and count(parameter)=0]"
            [global::Android.Runtime.Register ("getVersion", "()Ljava/lang/String;", "GetGetVersionHandler")]
            get {
                const string __id = "getVersion.()Ljava/lang/String;";
                // Virtual dispatch in Java. If a managed subclass overrides Version, its Java peer
                // routes the call back through n_GetVersion.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                // No ! here, so a Java null reaches callers as a null string.
                return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }
        
        /// <summary>
        /// Delegate cache for getWXApi, filled on first request in the same way as cb_getVersion.
        /// </summary>
        static Delegate? cb_getWXApi;
#pragma warning disable 0169
        static Delegate GetGetWXApiHandler ()
        {
            if (cb_getWXApi == null)
                cb_getWXApi = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetWXApi);
            return cb_getWXApi;
        }
        
        static IntPtr n_GetWXApi (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Umeng.Socialize.Handler.UMWXHandler __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Socialize.Handler.UMWXHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // ToLocalJniHandle gives Java a new local reference to the object the property
            // returned. null becomes a zero handle.
            return JNIEnv.ToLocalJniHandle (__this.WXApi);
        }
#pragma warning restore 0169
        
        /// <summary>
        /// Exposes the Java object returned by getWXApi as a managed IWXAPI. Overriding this
        /// property changes what Java code receives from getWXApi.
        /// </summary>
        public virtual unsafe global::Com.Tencent.MM.Opensdk.Openapi.IWXAPI? WXApi {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.socialize.handler']/class[@name='UMWXHandler']/method[@name='getWXApi' and count(parameter)=0]"
            [global::Android.Runtime.Register ("getWXApi", "()Lcom/tencent/mm/opensdk/openapi/IWXAPI;", "GetGetWXApiHandler")]
            get {
                const string __id = "getWXApi.()Lcom/tencent/mm/opensdk/openapi/IWXAPI;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                // Reuses the managed wrapper for that Java object if one exists, otherwise creates
                // one. TransferLocalRef hands the local reference to that wrapper. A Java null
                // yields null.
                return global::Java.Lang.Object.GetObject<global::Com.Tencent.MM.Opensdk.Openapi.IWXAPI> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }
        
        static Delegate? cb_getWXEventHandler;
#pragma warning disable 0169
        static Delegate GetGetWXEventHandlerHandler ()
        {
            if (cb_getWXEventHandler == null)
                cb_getWXEventHandler = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetWXEventHandler);
            return cb_getWXEventHandler;
        }
        
        static IntPtr n_GetWXEventHandler (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Umeng.Socialize.Handler.UMWXHandler __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Socialize.Handler.UMWXHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Same pattern as n_GetWXApi: the property's value is returned to Java as a new local
            // reference, or zero for null.
            return JNIEnv.ToLocalJniHandle (__this.WXEventHandler);
        }
#pragma warning restore 0169
        
        /// <summary>
        /// Used when the runtime wraps a Java object that already exists, so no Java object is
        /// created here.
        /// </summary>
        protected UMWXHandler (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
        {
        }
        public virtual unsafe global::Com.Tencent.MM.Opensdk.Openapi.IWXAPIEventHandler? WXEventHandler {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.socialize.handler']/class[@name='UMWXHandler']/method[@name='getWXEventHandler' and count(parameter)=0]"
            [global::Android.Runtime.Register ("getWXEventHandler", "()Lcom/tencent/mm/opensdk/openapi/IWXAPIEventHandler;", "GetGetWXEventHandlerHandler")]
            get {
                const string __id = "getWXEventHandler.()Lcom/tencent/mm/opensdk/openapi/IWXAPIEventHandler;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                // Returns the event handler as a managed interface wrapper, or null when Java
                // returns null.
                return global::Java.Lang.Object.GetObject<global::Com.Tencent.MM.Opensdk.Openapi.IWXAPIEventHandler> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }
        
        static Delegate? cb_checkAndroidNotBelowN;
#pragma warning disable 0169
        static Delegate GetCheckAndroidNotBelowNHandler ()
        {
            if (cb_checkAndroidNotBelowN == null)
                cb_checkAndroidNotBelowN = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_CheckAndroidNotBelowN);
            return cb_checkAndroidNotBelowN;
        }
        
        /// <summary>
        /// The result is marshalled back to Java as a jboolean.
        /// </summary>
        static bool n_CheckAndroidNotBelowN (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Umeng.Socialize.Handler.UMWXHandler __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Socialize.Handler.UMWXHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            bool __ret = __this.CheckAndroidNotBelowN ();
            return __ret;
        }
#pragma warning restore 0169
        
        // Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.socialize.handler']/class[@name='UMWXHandler']/method[@name='checkAndroidNotBelowN' and count(parameter)=0]"
        [global::Android.Runtime.Register ("checkAndroidNotBelowN", "()Z", "GetCheckAndroidNotBelowNHandler")]
        public virtual unsafe bool CheckAndroidNotBelowN ()
        {
            const string __id = "checkAndroidNotBelowN.()Z";
            // "()Z" means the method takes no arguments and returns a boolean.
            var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
            return __rm;
        }
        
        static Delegate? cb_checkVersionValid;
#pragma warning disable 0169
        static Delegate GetCheckVersionValidHandler ()
        {
            if (cb_checkVersionValid == null)
                cb_checkVersionValid = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_CheckVersionValid);
            return cb_checkVersionValid;
        }
        
        /// <summary>
        /// Java's checkVersionValid lands here and is forwarded to the virtual method below, so an
        /// override decides the answer.
        /// </summary>
        static bool n_CheckVersionValid (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Umeng.Socialize.Handler.UMWXHandler __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Socialize.Handler.UMWXHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            bool __ret = __this.CheckVersionValid ();
            return __ret;
        }
#pragma warning restore 0169
        
        // Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.socialize.handler']/class[@name='UMWXHandler']/method[@name='checkVersionValid' and count(parameter)=0]"
        [global::Android.Runtime.Register ("checkVersionValid", "()Z", "GetCheckVersionValidHandler")]
        public virtual unsafe bool CheckVersionValid ()
        {
            const string __id = "checkVersionValid.()Z";
            // Plain virtual boolean call into Java. Whatever checks it performs happen entirely on
            // the Java side.
            var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
            return __rm;
        }
        
        static Delegate? cb_isAbleShareMin_Lcom_umeng_socialize_bean_SHARE_MEDIA_Lcom_umeng_socialize_media_WeiXinShareContent_;
#pragma warning disable 0169
        static Delegate GetIsAbleShareMin_Lcom_umeng_socialize_bean_SHARE_MEDIA_Lcom_umeng_socialize_media_WeiXinShareContent_Handler ()
        {
            if (cb_isAbleShareMin_Lcom_umeng_socialize_bean_SHARE_MEDIA_Lcom_umeng_socialize_media_WeiXinShareContent_ == null)
                cb_isAbleShareMin_Lcom_umeng_socialize_bean_SHARE_MEDIA_Lcom_umeng_socialize_media_WeiXinShareContent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_IsAbleShareMin_Lcom_umeng_socialize_bean_SHARE_MEDIA_Lcom_umeng_socialize_media_WeiXinShareContent_);
            return cb_isAbleShareMin_Lcom_umeng_socialize_bean_SHARE_MEDIA_Lcom_umeng_socialize_media_WeiXinShareContent_;
        }
        
        /// <summary>
        /// Either argument handle may be zero.
        /// </summary>
        static bool n_IsAbleShareMin_Lcom_umeng_socialize_bean_SHARE_MEDIA_Lcom_umeng_socialize_media_WeiXinShareContent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_target, IntPtr native_shareContent)
        {
            global::Com.Umeng.Socialize.Handler.UMWXHandler __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Socialize.Handler.UMWXHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // A zero handle makes GetObject return null. The ! operators at the call below only
            // silence warnings, so IsAbleShareMin can receive nulls.
            global::Com.Umeng.Socialize.Bean.SHARE_MEDIA? target = global::Java.Lang.Object.GetObject<global::Com.Umeng.Socialize.Bean.SHARE_MEDIA> (native_target, JniHandleOwnership.DoNotTransfer);
            global::Com.Umeng.Socialize.Media.WeiXinShareContent? shareContent = global::Java.Lang.Object.GetObject<global::Com.Umeng.Socialize.Media.WeiXinShareContent> (native_shareContent, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.IsAbleShareMin (target!, shareContent!);
            return __ret;
        }
#pragma warning restore 0169
        
        // Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.socialize.handler']/class[@name='UMWXHandler']/method[@name='isAbleShareMin' and count(parameter)=2 and parameter[1][@type='com.umeng.socialize.bean.SHARE_MEDIA'] and parameter[2][@type='com.umeng.socialize.media.WeiXinShareContent']]"
        [global::Android.Runtime.Register ("isAbleShareMin", "(Lcom/umeng/socialize/bean/SHARE_MEDIA;Lcom/umeng/socialize/media/WeiXinShareContent;)Z", "GetIsAbleShareMin_Lcom_umeng_socialize_bean_SHARE_MEDIA_Lcom_umeng_socialize_media_WeiXinShareContent_Handler")]
        public virtual unsafe bool IsAbleShareMin (global::Com.Umeng.Socialize.Bean.SHARE_MEDIA? target, global::Com.Umeng.Socialize.Media.WeiXinShareContent? shareContent)
        {
            const string __id = "isAbleShareMin.(Lcom/umeng/socialize/bean/SHARE_MEDIA;Lcom/umeng/socialize/media/WeiXinShareContent;)Z";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                // Arguments are placed in signature order: target first, then shareContent. A null
                // argument becomes a zero handle, which Java receives as null.
                __args [0] = new JniArgumentValue ((target == null) ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
                __args [1] = new JniArgumentValue ((shareContent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) shareContent).Handle);
                var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
                return __rm;
            } finally {
                // Keeps both wrappers reachable until Java returns, so their handles stay valid
                // for the whole call.
                global::System.GC.KeepAlive (target);
                global::System.GC.KeepAlive (shareContent);
            }
        }
        
        static Delegate? cb_onShareCallback_Lcom_tencent_mm_opensdk_modelmsg_SendMessageToWX_Resp_;
#pragma warning disable 0169
        static Delegate GetOnShareCallback_Lcom_tencent_mm_opensdk_modelmsg_SendMessageToWX_Resp_Handler ()
        {
            if (cb_onShareCallback_Lcom_tencent_mm_opensdk_modelmsg_SendMessageToWX_Resp_ == null)
                cb_onShareCallback_Lcom_tencent_mm_opensdk_modelmsg_SendMessageToWX_Resp_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnShareCallback_Lcom_tencent_mm_opensdk_modelmsg_SendMessageToWX_Resp_);
            return cb_onShareCallback_Lcom_tencent_mm_opensdk_modelmsg_SendMessageToWX_Resp_;
        }
        
        static void n_OnShareCallback_Lcom_tencent_mm_opensdk_modelmsg_SendMessageToWX_Resp_ (IntPtr jnienv, IntPtr native__this, IntPtr native_resp)
        {
            global::Com.Umeng.Socialize.Handler.UMWXHandler __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Socialize.Handler.UMWXHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // resp is null when Java passed null. The ! on the next line does not prevent this.
            global::Com.Tencent.MM.Opensdk.Modelmsg.SendMessageToWX.Resp? resp = global::Java.Lang.Object.GetObject<global::Com.Tencent.MM.Opensdk.Modelmsg.SendMessageToWX.Resp> (native_resp, JniHandleOwnership.DoNotTransfer);
            // Calls through the virtual method, so a managed subclass's override receives Java's
            // callback. The base implementation just forwards back to Java.
            __this.OnShareCallback (resp!);
        }
#pragma warning restore 0169
        
        // Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.socialize.handler']/class[@name='UMWXHandler']/method[@name='onShareCallback' and count(parameter)=1 and parameter[1][@type='com.tencent.mm.opensdk.modelmsg.SendMessageToWX.Resp']]"
        [global::Android.Runtime.Register ("onShareCallback", "(Lcom/tencent/mm/opensdk/modelmsg/SendMessageToWX$Resp;)V", "GetOnShareCallback_Lcom_tencent_mm_opensdk_modelmsg_SendMessageToWX_Resp_Handler")]
        protected virtual unsafe void OnShareCallback (global::Com.Tencent.MM.Opensdk.Modelmsg.SendMessageToWX.Resp? resp)
        {
            // The $ in the signature is JNI's spelling of Resp as a nested class of
            // SendMessageToWX.
            const string __id = "onShareCallback.(Lcom/tencent/mm/opensdk/modelmsg/SendMessageToWX$Resp;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((resp == null) ? IntPtr.Zero : resp.Handle);
                // A void call, so the only observable result is whatever the Java method does, or
                // an exception it throws.
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                global::System.GC.KeepAlive (resp);
            }
        }
        
        static Delegate? cb_share_Lcom_umeng_socialize_ShareContent_Lcom_umeng_socialize_UMShareListener_;
#pragma warning disable 0169
        static Delegate GetShare_Lcom_umeng_socialize_ShareContent_Lcom_umeng_socialize_UMShareListener_Handler ()
        {
            if (cb_share_Lcom_umeng_socialize_ShareContent_Lcom_umeng_socialize_UMShareListener_ == null)
                cb_share_Lcom_umeng_socialize_ShareContent_Lcom_umeng_socialize_UMShareListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_Share_Lcom_umeng_socialize_ShareContent_Lcom_umeng_socialize_UMShareListener_);
            return cb_share_Lcom_umeng_socialize_ShareContent_Lcom_umeng_socialize_UMShareListener_;
        }
        
        /// <summary>
        /// Java's share lands here. The call goes to the virtual Share below, so a managed override
        /// takes effect.
        /// </summary>
        static bool n_Share_Lcom_umeng_socialize_ShareContent_Lcom_umeng_socialize_UMShareListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_content, IntPtr native_listener)
        {
            global::Com.Umeng.Socialize.Handler.UMWXHandler __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Socialize.Handler.UMWXHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Umeng.Socialize.ShareContent? content = global::Java.Lang.Object.GetObject<global::Com.Umeng.Socialize.ShareContent> (native_content, JniHandleOwnership.DoNotTransfer);
            global::Com.Umeng.Socialize.IUMShareListener? listener = global::Java.Lang.Object.GetObject<global::Com.Umeng.Socialize.IUMShareListener> (native_listener, JniHandleOwnership.DoNotTransfer);
            // Either argument may be null despite the ! operators, when Java passed null.
            bool __ret = __this.Share (content!, listener!);
            return __ret;
        }
#pragma warning restore 0169
        
        // Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.socialize.handler']/class[@name='UMWXHandler']/method[@name='share' and count(parameter)=2 and parameter[1][@type='com.umeng.socialize.ShareContent'] and parameter[2][@type='com.umeng.socialize.UMShareListener']]"
        [global::Android.Runtime.Register ("share", "(Lcom/umeng/socialize/ShareContent;Lcom/umeng/socialize/UMShareListener;)Z", "GetShare_Lcom_umeng_socialize_ShareContent_Lcom_umeng_socialize_UMShareListener_Handler")]
        public override unsafe bool Share (global::Com.Umeng.Socialize.ShareContent? content, global::Com.Umeng.Socialize.IUMShareListener? listener)
        {
            const string __id = "share.(Lcom/umeng/socialize/ShareContent;Lcom/umeng/socialize/UMShareListener;)Z";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                // content is used directly. listener is an interface and must be cast to reach
                // Handle; the cast throws if the listener is not a Java.Lang.Object.
                __args [0] = new JniArgumentValue ((content == null) ? IntPtr.Zero : content.Handle);
                __args [1] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
                // Virtual dispatch, unlike the invoker's abstract call. Java may still land in a
                // managed override through n_Share.
                var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
                return __rm;
            } finally {
                // Keeps both wrappers reachable until the call has returned.
                global::System.GC.KeepAlive (content);
                global::System.GC.KeepAlive (listener);
            }
        }
        
        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.umeng.socialize.handler']/class[@name='UMWXHandler']/constructor[@name='UMWXHandler' and count(parameter)=0]"
        [global::Android.Runtime.Register (".ctor", "()V", "")]
        public unsafe UMWXHandler () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Handle is already set when the Java object came first and this constructor is
            // building its managed peer. Creating another Java object at that point would leave
            // two.
            if (Handle != IntPtr.Zero)
                return;
            
            // Passing GetType() makes a managed subclass get an instance of its own Java peer
            // class, not plain UMWXHandler. "()V" selects the no-argument Java constructor.
            var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
            // Takes ownership of the new local reference and binds it to this wrapper.
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            // Runs the Java constructor on the new object. It comes after SetHandle so that any
            // callback made during construction finds this wrapper.
            _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
        }
        
    }
}
