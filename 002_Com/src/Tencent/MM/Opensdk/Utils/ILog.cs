using Android.Runtime;

namespace Com.Tencent.MM.Opensdk.Utils
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.tencent.mm.opensdk.utils']/interface[@name='ILog']"
	[global::Android.Runtime.Register ("com/tencent/mm/opensdk/utils/ILog", "", "Com.Tencent.MM.Opensdk.Utils.ILogInvoker")]
	public partial interface ILog : global::Android.Runtime.IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.mm.opensdk.utils']/interface[@name='ILog']/method[@name='d' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("d", "(Ljava/lang/String;Ljava/lang/String;)V", "GetD_Ljava_lang_String_Ljava_lang_String_Handler:Com.Tencent.MM.Opensdk.Utils.ILogInvoker, Solmetra.Share.Android")]
		void D (string? p0, string? p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.mm.opensdk.utils']/interface[@name='ILog']/method[@name='e' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("e", "(Ljava/lang/String;Ljava/lang/String;)V", "GetE_Ljava_lang_String_Ljava_lang_String_Handler:Com.Tencent.MM.Opensdk.Utils.ILogInvoker, Solmetra.Share.Android")]
		void E (string? p0, string? p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.mm.opensdk.utils']/interface[@name='ILog']/method[@name='i' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("i", "(Ljava/lang/String;Ljava/lang/String;)V", "GetI_Ljava_lang_String_Ljava_lang_String_Handler:Com.Tencent.MM.Opensdk.Utils.ILogInvoker, Solmetra.Share.Android")]
		void I (string? p0, string? p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.mm.opensdk.utils']/interface[@name='ILog']/method[@name='v' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("v", "(Ljava/lang/String;Ljava/lang/String;)V", "GetV_Ljava_lang_String_Ljava_lang_String_Handler:Com.Tencent.MM.Opensdk.Utils.ILogInvoker, Solmetra.Share.Android")]
		void V (string? p0, string? p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.mm.opensdk.utils']/interface[@name='ILog']/method[@name='w' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("w", "(Ljava/lang/String;Ljava/lang/String;)V", "GetW_Ljava_lang_String_Ljava_lang_String_Handler:Com.Tencent.MM.Opensdk.Utils.ILogInvoker, Solmetra.Share.Android")]
		void W (string? p0, string? p1);
	}
}
