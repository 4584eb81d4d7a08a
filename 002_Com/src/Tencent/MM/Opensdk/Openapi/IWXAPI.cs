using Android.Runtime;

namespace Com.Tencent.MM.Opensdk.Openapi
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.tencent.mm.opensdk.openapi']/interface[@name='IWXAPI']"
	[global::Android.Runtime.Register ("com/tencent/mm/opensdk/openapi/IWXAPI", "", "Com.Tencent.MM.Opensdk.Openapi.IWXAPIInvoker")]
	public partial interface IWXAPI : global::Android.Runtime.IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.mm.opensdk.openapi']/interface[@name='IWXAPI']/method[@name='isWXAppInstalled' and count(parameter)=0]"
		bool IsWXAppInstalled {
			// The Java side has only a method, so the binding attribute sits on the get accessor
			// rather than on the property. "()Z" is the JNI signature: no arguments and a Java
			// boolean result, which maps to C# bool. The third argument names the handler method,
			// then, after the colon, the invoker type and the assembly it lives in. The runtime
			// resolves these by name when it wires native calls, so renaming IWXAPIInvoker or the
			// Solmetra.Share.Android assembly must be mirrored in every such string in this
			// interface.
			[global::Android.Runtime.Register ("isWXAppInstalled", "()Z", "GetIsWXAppInstalledHandler:Com.Tencent.MM.Opensdk.Openapi.IWXAPIInvoker, Solmetra.Share.Android")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.mm.opensdk.openapi']/interface[@name='IWXAPI']/method[@name='getWXAppSupportAPI' and count(parameter)=0]"
		int WXAppSupportAPI {
			// Handler names are "Get" plus the Java method name with its first letter raised, so
			// getWXAppSupportAPI yields GetGetWXAppSupportAPIHandler. The doubled prefix is
			// expected and must match the method on IWXAPIInvoker, while the C# property itself
			// drops the Java get prefix. "()I" means no arguments and a Java int result, a signed
			// 32-bit value of the same width as C# int, so the value needs no conversion and
			// cannot overflow on the way across.
			[global::Android.Runtime.Register ("getWXAppSupportAPI", "()I", "GetGetWXAppSupportAPIHandler:Com.Tencent.MM.Opensdk.Openapi.IWXAPIInvoker, Solmetra.Share.Android")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.mm.opensdk.openapi']/interface[@name='IWXAPI']/method[@name='detach' and count(parameter)=0]"
		[global::Android.Runtime.Register ("detach", "()V", "GetDetachHandler:Com.Tencent.MM.Opensdk.Openapi.IWXAPIInvoker, Solmetra.Share.Android")]
		void Detach ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.mm.opensdk.openapi']/interface[@name='IWXAPI']/method[@name='handleIntent' and count(parameter)=2 and parameter[1][@type='android.content.Intent'] and parameter[2][@type='com.tencent.mm.opensdk.openapi.IWXAPIEventHandler']]"
		[global::Android.Runtime.Register ("handleIntent", "(Landroid/content/Intent;Lcom/tencent/mm/opensdk/openapi/IWXAPIEventHandler;)Z", "GetHandleIntent_Landroid_content_Intent_Lcom_tencent_mm_opensdk_openapi_IWXAPIEventHandler_Handler:Com.Tencent.MM.Opensdk.Openapi.IWXAPIInvoker, Solmetra.Share.Android")]
		bool HandleIntent (global::Android.Content.Intent? p0, global::Com.Tencent.MM.Opensdk.Openapi.IWXAPIEventHandler? p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.mm.opensdk.openapi']/interface[@name='IWXAPI']/method[@name='openWXApp' and count(parameter)=0]"
		[global::Android.Runtime.Register ("openWXApp", "()Z", "GetOpenWXAppHandler:Com.Tencent.MM.Opensdk.Openapi.IWXAPIInvoker, Solmetra.Share.Android")]
		bool OpenWXApp ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.mm.opensdk.openapi']/interface[@name='IWXAPI']/method[@name='registerApp' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("registerApp", "(Ljava/lang/String;)Z", "GetRegisterApp_Ljava_lang_String_Handler:Com.Tencent.MM.Opensdk.Openapi.IWXAPIInvoker, Solmetra.Share.Android")]
		bool RegisterApp (string? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.mm.opensdk.openapi']/interface[@name='IWXAPI']/method[@name='registerApp' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long']]"
		[global::Android.Runtime.Register ("registerApp", "(Ljava/lang/String;J)Z", "GetRegisterApp_Ljava_lang_String_JHandler:Com.Tencent.MM.Opensdk.Openapi.IWXAPIInvoker, Solmetra.Share.Android")]
		bool RegisterApp (string? p0, long p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.mm.opensdk.openapi']/interface[@name='IWXAPI']/method[@name='sendReq' and count(parameter)=1 and parameter[1][@type='com.tencent.mm.opensdk.modelbase.BaseReq']]"
		[global::Android.Runtime.Register ("sendReq", "(Lcom/tencent/mm/opensdk/modelbase/BaseReq;)Z", "GetSendReq_Lcom_tencent_mm_opensdk_modelbase_BaseReq_Handler:Com.Tencent.MM.Opensdk.Openapi.IWXAPIInvoker, Solmetra.Share.Android")]
		bool SendReq (global::Com.Tencent.MM.Opensdk.Modelbase.BaseReq? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.mm.opensdk.openapi']/interface[@name='IWXAPI']/method[@name='sendReq' and count(parameter)=2 and parameter[1][@type='com.tencent.mm.opensdk.modelbase.BaseReq'] and parameter[2][@type='com.tencent.mm.opensdk.openapi.SendReqCallback']]"
		[global::Android.Runtime.Register ("sendReq", "(Lcom/tencent/mm/opensdk/modelbase/BaseReq;Lcom/tencent/mm/opensdk/openapi/SendReqCallback;)Z", "GetSendReq_Lcom_tencent_mm_opensdk_modelbase_BaseReq_Lcom_tencent_mm_opensdk_openapi_SendReqCallback_Handler:Com.Tencent.MM.Opensdk.Openapi.IWXAPIInvoker, Solmetra.Share.Android")]
		bool SendReq (global::Com.Tencent.MM.Opensdk.Modelbase.BaseReq? p0, global::Com.Tencent.MM.Opensdk.Openapi.ISendReqCallback? p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.mm.opensdk.openapi']/interface[@name='IWXAPI']/method[@name='sendResp' and count(parameter)=1 and parameter[1][@type='com.tencent.mm.opensdk.modelbase.BaseResp']]"
		[global::Android.Runtime.Register ("sendResp", "(Lcom/tencent/mm/opensdk/modelbase/BaseResp;)Z", "GetSendResp_Lcom_tencent_mm_opensdk_modelbase_BaseResp_Handler:Com.Tencent.MM.Opensdk.Openapi.IWXAPIInvoker, Solmetra.Share.Android")]
		bool SendResp (global::Com.Tencent.MM.Opensdk.Modelbase.BaseResp? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.mm.opensdk.openapi']/interface[@name='IWXAPI']/method[@name='setLogImpl' and count(parameter)=1 and parameter[1][@type='com.tencent.mm.opensdk.utils.ILog']]"
		[global::Android.Runtime.Register ("setLogImpl", "(Lcom/tencent/mm/opensdk/utils/ILog;)V", "GetSetLogImpl_Lcom_tencent_mm_opensdk_utils_ILog_Handler:Com.Tencent.MM.Opensdk.Openapi.IWXAPIInvoker, Solmetra.Share.Android")]
		void SetLogImpl (global::Com.Tencent.MM.Opensdk.Utils.ILog? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.mm.opensdk.openapi']/interface[@name='IWXAPI']/method[@name='unregisterApp' and count(parameter)=0]"
		[global::Android.Runtime.Register ("unregisterApp", "()V", "GetUnregisterAppHandler:Com.Tencent.MM.Opensdk.Openapi.IWXAPIInvoker, Solmetra.Share.Android")]
		void UnregisterApp ();
	}
}
