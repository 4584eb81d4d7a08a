/*
 * Android implementation of the share service on the Umeng social SDK: Initialize registers the
 * app with Umeng and sets each platform's keys and file provider. ShareWebPage, Login and
 * IsInstall map a platform string to a SHARE_MEDIA value and act on the current activity; Login
 * only starts authorization, and the outcome arrives through AuthListenerAndroid and the messenger
 * rather than through its return value.
 */
using Android.App;
using Android.Graphics;
using Com.Tencent.Tauth;
using Com.Umeng.Commonsdk;
using Com.Umeng.Socialize;
using Com.Umeng.Socialize.Bean;
using Com.Umeng.Socialize.Media;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Platform;

namespace solmetra.cn.Share
{
    public class UmengShareAndroidService : IUmengShareService
    {
        /// <summary>
        /// Smart mode is enabled before UMConfigure.Init, and all platform settings follow it; each
        /// platform gets the same file provider authority that MyWebChromeClient uses for camera
        /// files.
        /// </summary>
        public void Initialize()
        {
            UMShareAPI.SetSmartEnable(true);
            UMConfigure.Init(global::Android.App.Application.Context, "YOUR_UMENG_APP_KEY", "umeng", 1, "");
            PlatformConfig.SetSinaWeibo("YOUR_WEIBO_APP_KEY", "YOUR_WEIBO_APP_SECRET", Common.Constant.SinaCallBackURL);
            PlatformConfig.SetSinaFileProvider("cn.com.solmetra.haitaomi.fileprovider");

            PlatformConfig.SetQQZone("YOUR_QQ_APP_ID", "YOUR_QQ_APP_KEY");
            PlatformConfig.SetQQFileProvider("cn.com.solmetra.haitaomi.fileprovider");

            PlatformConfig.SetWeixin("YOUR_WECHAT_APP_ID", "YOUR_WECHAT_APP_SECRET");
            PlatformConfig.SetWXFileProvider("cn.com.solmetra.haitaomi.fileprovider");

            PlatformConfig.SetBytedance("YOUR_DOUYIN_CLIENT_KEY", "YOUR_DOUYIN_CLIENT_SECRET", "YOUR_DOUYIN_CLIENT_SECRET", "");
        }

        public void ShareWebPage(string plantform, string url, string title, string description, string thumbImage)
        {
            // Falls back to an activity resolved from the application context when no current
            // activity is tracked; nothing is shared if both are null.
            var activity = Platform.CurrentActivity ?? Microsoft.Maui.Platform.ContextExtensions.GetActivity(global::Android.App.Application.Context);
            if (activity != null)
            {
                UMWeb uMWeb = new UMWeb(url);
                uMWeb.Title = title;
                uMWeb.Description = description;
                uMWeb.SetThumb(new UMImage(activity, thumbImage));
                UMImage image = new UMImage(activity, thumbImage);

                ShareAction shareAction = new ShareAction(activity);
                // wechat targets chat, wechat_friends targets moments, douyin targets friends,
                // plus sina and qq; any other string leaves no platform set before Share is
                // called.
                switch (plantform)
                {
                    case "wechat":
                        shareAction.SetPlatform(SHARE_MEDIA.Weixin);
                        break;
                    case "wechat_friends":
                        shareAction.SetPlatform(SHARE_MEDIA.WeixinCircle);
                        break;
                    case "douyin":
                        shareAction.SetPlatform(SHARE_MEDIA.BytedanceFriends);
                        break;
                    case "sina":
                        shareAction.SetPlatform(SHARE_MEDIA.Sina);
                        break;
                    case "qq":
                        // The QQ SDK's permission flag is set before QQ is chosen as the target.
                        Tencent.SetIsPermissionGranted(true);
                        shareAction.SetPlatform(SHARE_MEDIA.Qq);
                        break;
                }
                // The null-conditional skips Share when WithMedia returns null.
                shareAction.WithMedia(uMWeb)?.Share();
            }
        }

        /// <summary>
        /// Returns an empty string on every path. For sina and wechat it forces authorization
        /// through the share config and requests user info with AuthListenerAndroid; a missing app
        /// or any other platform starts nothing.
        /// </summary>
        public string Login(string platform)
        {
            var activity = Platform.CurrentActivity ?? Microsoft.Maui.Platform.ContextExtensions.GetActivity(global::Android.App.Application.Context);
            if (activity != null)
            {
                UMShareAPI umShareAPI = UMShareAPI.Get(global::Android.App.Application.Context);
                var umConfig = new UMShareConfig();
                umConfig.InvokeIsNeedAuthOnGetUserInfo(true);
                umShareAPI.SetShareConfig(umConfig);
                if (platform.Equals("sina"))
                {
                    if (!IsInstall("sina"))
                    {
                        return "";
                    }
                    umShareAPI.GetPlatformInfo(activity, SHARE_MEDIA.Sina, new AuthListenerAndroid());
                }
                else if (platform.Equals("wechat"))
                {
                    if (!IsInstall("wechat"))
                    {
                        return "";
                    }
                    umShareAPI.GetPlatformInfo(activity, SHARE_MEDIA.Weixin, new AuthListenerAndroid());
                }
                return "";
            }
            return "";
        }

        /// <summary>
        /// Asks the SDK whether the mapped app is installed; unmapped names such as wechat_friends
        /// return false, and douyin is checked as Bytedance here while sharing targets
        /// BytedanceFriends.
        /// </summary>
        public bool IsInstall(string plantform)
        {
            SHARE_MEDIA md = null;
            UMShareAPI umShareAPI = UMShareAPI.Get(global::Android.App.Application.Context);
            switch (plantform)
            {
                case "wechat":
                    md = SHARE_MEDIA.Weixin;
                    break;
                case "douyin":
                    md = SHARE_MEDIA.Bytedance;
                    break;
                case "sina":
                    md = SHARE_MEDIA.Sina;
                    break;
                case "qq":
                    md = SHARE_MEDIA.Qq;
                    break;
            }
            if (md != null)
            {
                var activity = Platform.CurrentActivity ?? Microsoft.Maui.Platform.ContextExtensions.GetActivity(global::Android.App.Application.Context);

                return umShareAPI.IsInstall(activity, md);
            }
            return false;
        }
    }
}
