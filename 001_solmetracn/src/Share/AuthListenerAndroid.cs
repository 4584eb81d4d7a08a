/*
 * Receives Umeng social login results: on completion it builds a WeChat-login page URL from the
 * returned uid and name and broadcasts it with WeakReferenceMessenger; cancel, error and start are
 * ignored.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Android.Runtime;
using CommunityToolkit.Mvvm.Messaging;
using Com.Umeng.Socialize.Bean;

namespace solmetra.cn.Share
{
    public class AuthListenerAndroid : Java.Lang.Object, global::Com.Umeng.Socialize.IUMAuthListener
    {
        public void OnAuthCancel(SHARE_MEDIA p0, int p1)
        {
        }

        public void OnAuthComplete(SHARE_MEDIA platform, int action, IDictionary<string, string> data)
        {
            var uid = data["uid"];
            var name = data["name"];
            // Both values are URL-encoded so names containing spaces or & keep the query intact; a
            // missing uid or name key throws from the indexer.
            var wechat_login_url = AddressConfig.WebUrl + "/wechatlogin" + "?uid=" + HttpUtility.UrlEncode(uid) + "&name=" + HttpUtility.UrlEncode(name);
            WeakReferenceMessenger.Default.Send(new WechatLoginSuccessMessage(wechat_login_url));
        }
        public void OnAuthError(SHARE_MEDIA p0, int p1, Java.Lang.Throwable p2)
        {
        }

        public void OnAuthStart(SHARE_MEDIA p0)
        {
        }
    }
}
