using Android.Runtime;

namespace Com.Tencent.Tauth
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.tencent.tauth']/interface[@name='IUiListener']"
	[global::Android.Runtime.Register ("com/tencent/tauth/IUiListener", "", "Com.Tencent.Tauth.IUiListenerInvoker")]
	public partial interface IUiListener : global::Android.Runtime.IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.tauth']/interface[@name='IUiListener']/method[@name='onCancel' and count(parameter)=0]"
		[global::Android.Runtime.Register ("onCancel", "()V", "GetOnCancelHandler:Com.Tencent.Tauth.IUiListenerInvoker, Solmetra.Share.Android")]
		void OnCancel ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.tauth']/interface[@name='IUiListener']/method[@name='onComplete' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("onComplete", "(Ljava/lang/Object;)V", "GetOnComplete_Ljava_lang_Object_Handler:Com.Tencent.Tauth.IUiListenerInvoker, Solmetra.Share.Android")]
		void OnComplete (global::Java.Lang.Object? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.tauth']/interface[@name='IUiListener']/method[@name='onError' and count(parameter)=1 and parameter[1][@type='com.tencent.tauth.UiError']]"
		[global::Android.Runtime.Register ("onError", "(Lcom/tencent/tauth/UiError;)V", "GetOnError_Lcom_tencent_tauth_UiError_Handler:Com.Tencent.Tauth.IUiListenerInvoker, Solmetra.Share.Android")]
		void OnError (global::Com.Tencent.Tauth.UiError? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.tauth']/interface[@name='IUiListener']/method[@name='onWarning' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("onWarning", "(I)V", "GetOnWarning_IHandler:Com.Tencent.Tauth.IUiListenerInvoker, Solmetra.Share.Android")]
		void OnWarning (int p0);
	}
}
