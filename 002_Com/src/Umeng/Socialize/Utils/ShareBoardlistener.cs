using Android.Runtime;

namespace Com.Umeng.Socialize.Utils
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.umeng.socialize.utils']/interface[@name='ShareBoardlistener']"
	[Register ("com/umeng/socialize/utils/ShareBoardlistener", "", "Com.Umeng.Socialize.Utils.IShareBoardlistenerInvoker")]
	public partial interface IShareBoardlistener : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.socialize.utils']/interface[@name='ShareBoardlistener']/method[@name='onclick' and count(parameter)=2 and parameter[1][@type='com.umeng.socialize.shareboard.SnsPlatform'] and parameter[2][@type='com.umeng.socialize.bean.SHARE_MEDIA']]"
		[Register ("onclick", "(Lcom/umeng/socialize/shareboard/SnsPlatform;Lcom/umeng/socialize/bean/SHARE_MEDIA;)V", "GetOnclick_Lcom_umeng_socialize_shareboard_SnsPlatform_Lcom_umeng_socialize_bean_SHARE_MEDIA_Handler:Com.Umeng.Socialize.Utils.IShareBoardlistenerInvoker, Solmetra.Share.Android")]
		void Onclick (global::Com.Umeng.Socialize.Shareboard.SnsPlatform? p0, global::Com.Umeng.Socialize.Bean.SHARE_MEDIA? p1);
	}
}
