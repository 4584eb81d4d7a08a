using Android.Runtime;

namespace Com.Umeng.Umlink
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.umeng.umlink']/interface[@name='UMLinkListener']"
	[global::Android.Runtime.Register ("com/umeng/umlink/UMLinkListener", "", "Com.Umeng.Umlink.IUMLinkListenerInvoker")]
	public partial interface IUMLinkListener : global::Android.Runtime.IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.umlink']/interface[@name='UMLinkListener']/method[@name='onError' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("onError", "(Ljava/lang/String;)V", "GetOnError_Ljava_lang_String_Handler:Com.Umeng.Umlink.IUMLinkListenerInvoker, Solmetra.Share.Android")]
		void OnError (string? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.umlink']/interface[@name='UMLinkListener']/method[@name='onInstall' and count(parameter)=2 and parameter[1][@type='java.util.HashMap&lt;java.lang.String, java.lang.String&gt;'] and parameter[2][@type='android.net.Uri']]"
		[global::Android.Runtime.Register ("onInstall", "(Ljava/util/HashMap;Landroid/net/Uri;)V", "GetOnInstall_Ljava_util_HashMap_Landroid_net_Uri_Handler:Com.Umeng.Umlink.IUMLinkListenerInvoker, Solmetra.Share.Android")]
		void OnInstall (global::System.Collections.Generic.IDictionary<string, string>? p0, global::Android.Net.Uri? p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.umlink']/interface[@name='UMLinkListener']/method[@name='onLink' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.HashMap&lt;java.lang.String, java.lang.String&gt;']]"
		[global::Android.Runtime.Register ("onLink", "(Ljava/lang/String;Ljava/util/HashMap;)V", "GetOnLink_Ljava_lang_String_Ljava_util_HashMap_Handler:Com.Umeng.Umlink.IUMLinkListenerInvoker, Solmetra.Share.Android")]
		void OnLink (string? p0, global::System.Collections.Generic.IDictionary<string, string>? p1);
	}
}
