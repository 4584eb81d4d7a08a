using Android.Runtime;

namespace Com.Tencent.Open.Apireq
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.tencent.open.apireq']/interface[@name='IApiCallback']"
	[global::Android.Runtime.Register ("com/tencent/open/apireq/IApiCallback", "", "Com.Tencent.Open.Apireq.IApiCallbackInvoker")]
	public partial interface IApiCallback : global::Android.Runtime.IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.open.apireq']/interface[@name='IApiCallback']/method[@name='onResp' and count(parameter)=1 and parameter[1][@type='com.tencent.open.apireq.BaseResp']]"
		[global::Android.Runtime.Register ("onResp", "(Lcom/tencent/open/apireq/BaseResp;)V", "GetOnResp_Lcom_tencent_open_apireq_BaseResp_Handler:Com.Tencent.Open.Apireq.IApiCallbackInvoker, Solmetra.Share.Android")]
		void OnResp (global::Com.Tencent.Open.Apireq.BaseResp? p0);
	}
}
