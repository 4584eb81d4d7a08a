/*
 * Wraps a Java object of the type registered as com/umeng/socialize/handler/UMSSOHandler in a
 * concrete managed class. Each member finds its Java method in a shared static member table by
 * name and JNI signature, and calls it through the abstract-method invokers, so the Java object's
 * own implementation runs. Reference arguments go to Java as raw handles, and their managed
 * wrappers are kept reachable until the call returns.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Umeng.Socialize.Handler
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.umeng.socialize.handler']/class[@name='UMSSOHandler']"
    /// <summary>
    /// SSO（第三方登录）的处理基类，该类持有Activity对象进行登录授权处理, 以及跳转系统SDK进行分享.
    /// </summary>
    /// <java-name>
    /// com/umeng/socialize/handler/UMSSOHandler
    /// </java-name>
    [global::Android.Runtime.RegisterAttribute("com/umeng/socialize/handler/UMSSOHandler", DoNotGenerateAcw=true)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2095:DynamicDependencyAttribute", Justification = ".NET Android only supports static registration.")]
    internal class UMSSOHandlerInvoker : global::Com.Umeng.Socialize.Handler.UMSSOHandler {
        
        /// <summary>
        /// Wraps an existing Java reference without creating a Java object. transfer tells the base
        /// class whether this wrapper takes over the handle.
        /// </summary>
        public UMSSOHandlerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
        {
        }
        
        /// <summary>
        /// A single table for the class, keyed by the Java class name. Every __id string below is
        /// looked up in it.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/umeng/socialize/handler/UMSSOHandler", typeof (UMSSOHandlerInvoker));
        
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            // Returning this table makes calls from the base class resolve against the same Java
            // class.
            get { return _members; }
        }
        
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            // Reports the invoker type itself, so the binding can tell that an instance is exactly
            // this wrapper and not a managed subclass.
            get { return _members.ManagedPeerType; }
        }
        
        public override unsafe string? Version {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.socialize.handler']/class[@name='UMSSOHandler']/method[@name='getVersion' and count(parameter)=0]"
            [global::Android.Runtime.Register ("getVersion", "()Ljava/lang/String;", "GetGetVersionHandler")]
            get {
                // The id is "name.signature". Here "()Ljava/lang/String;" means the method takes
                // no arguments and returns a String.
                const string __id = "getVersion.()Ljava/lang/String;";
                // Dispatches on the Java object's runtime class and returns a local JNI reference.
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
                // TransferLocalRef lets GetString copy the text and then free the local reference.
                // A Java null still comes back as null; the ! only silences the nullable warning.
                return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }
        
        // Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.socialize.handler']/class[@name='UMSSOHandler']/method[@name='share' and count(parameter)=2 and parameter[1][@type='com.umeng.socialize.ShareContent'] and parameter[2][@type='com.umeng.socialize.UMShareListener']]"
        [global::Android.Runtime.Register ("share", "(Lcom/umeng/socialize/ShareContent;Lcom/umeng/socialize/UMShareListener;)Z", "GetShare_Lcom_umeng_socialize_ShareContent_Lcom_umeng_socialize_UMShareListener_Handler")]
        public override unsafe bool Share (global::Com.Umeng.Socialize.ShareContent? content, global::Com.Umeng.Socialize.IUMShareListener? listener)
        {
            // The trailing Z in the signature means the Java method returns a boolean.
            const string __id = "share.(Lcom/umeng/socialize/ShareContent;Lcom/umeng/socialize/UMShareListener;)Z";
            try {
                // Allocates one stack slot per parameter, in the same order as the signature.
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue ((content == null) ? IntPtr.Zero : ((global::Java.Lang.Object) content).Handle);
                // A null argument becomes a zero handle, which Java receives as null. The cast is
                // needed to reach Handle through the interface type. It throws if the listener is
                // not a Java.Lang.Object.
                __args [1] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
                var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
                return __rm;
            } finally {
                // Keeps both wrappers reachable until the Java call has finished, so their handles
                // cannot be released during the call.
                global::System.GC.KeepAlive (content);
                global::System.GC.KeepAlive (listener);
            }
        }
        
    }
}
