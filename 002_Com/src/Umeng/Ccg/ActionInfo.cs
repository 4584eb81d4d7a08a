using Android.Runtime;

namespace Com.Umeng.Ccg
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.umeng.ccg']/interface[@name='ActionInfo']"
	[global::Android.Runtime.Register ("com/umeng/ccg/ActionInfo", "", "Com.Umeng.Ccg.IActionInfoInvoker")]
	public partial interface IActionInfo : global::Android.Runtime.IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.ccg']/interface[@name='ActionInfo']/method[@name='getModule' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("getModule", "(Landroid/content/Context;)Ljava/lang/String;", "GetGetModule_Landroid_content_Context_Handler:Com.Umeng.Ccg.IActionInfoInvoker, Solmetra.Share.Android")]
		string? GetModule (global::Android.Content.Context? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.ccg']/interface[@name='ActionInfo']/method[@name='getSupportAction' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("getSupportAction", "(Landroid/content/Context;)[Ljava/lang/String;", "GetGetSupportAction_Landroid_content_Context_Handler:Com.Umeng.Ccg.IActionInfoInvoker, Solmetra.Share.Android")]
		string[]? GetSupportAction (global::Android.Content.Context? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.ccg']/interface[@name='ActionInfo']/method[@name='getSwitchState' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getSwitchState", "(Landroid/content/Context;Ljava/lang/String;)Z", "GetGetSwitchState_Landroid_content_Context_Ljava_lang_String_Handler:Com.Umeng.Ccg.IActionInfoInvoker, Solmetra.Share.Android")]
		bool GetSwitchState (global::Android.Content.Context? p0, string? p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.ccg']/interface[@name='ActionInfo']/method[@name='onCommand' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("onCommand", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/Object;)V", "GetOnCommand_Landroid_content_Context_Ljava_lang_String_Ljava_lang_Object_Handler:Com.Umeng.Ccg.IActionInfoInvoker, Solmetra.Share.Android")]
		void OnCommand (global::Android.Content.Context? p0, string? p1, global::Java.Lang.Object? p2);
	}
}
