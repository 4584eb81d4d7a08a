// Stand-in for the Umeng and Tencent SDK classes that the binding library (002_Com) derives from
// or names in its signatures. Plain Java peers: no SDK code runs behind them.
using Android.Runtime;

namespace Com.Umeng.Socialize
{
    public class ShareContent : Java.Lang.Object { }

    public interface IUMShareListener : IJavaObject { }
}

namespace Com.Umeng.Socialize.Bean
{
    /// <summary>A share or login platform, compared by name.</summary>
    public sealed class SHARE_MEDIA : Java.Lang.Object
    {
        SHARE_MEDIA(string name) { Name = name; }
        public string Name { get; }
        public override string ToString() => Name;

        /// <summary>
        /// Only these six platforms exist in this stub, while Umeng's SHARE_MEDIA is a Java enum
        /// with many more values.
        /// </summary>
        public static SHARE_MEDIA Weixin { get; } = new("WEIXIN");
        public static SHARE_MEDIA WeixinCircle { get; } = new("WEIXIN_CIRCLE");
        public static SHARE_MEDIA Sina { get; } = new("SINA");
        public static SHARE_MEDIA Qq { get; } = new("QQ");
        public static SHARE_MEDIA Bytedance { get; } = new("BYTEDANCE");
        public static SHARE_MEDIA BytedanceFriends { get; } = new("BYTEDANCE_FRIENDS");
    }
}

namespace Com.Umeng.Socialize.Handler
{
    public abstract class UMSSOHandler : Java.Lang.Object
    {
        protected UMSSOHandler(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public abstract string Version { get; }
        public abstract bool Share(Com.Umeng.Socialize.ShareContent content, Com.Umeng.Socialize.IUMShareListener listener);
    }
}

namespace Com.Umeng.Socialize.Media
{
    public class SimpleShareContent : Java.Lang.Object
    {
        protected SimpleShareContent(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
}

namespace Com.Umeng.Socialize.Shareboard
{
    public class SnsPlatform : Java.Lang.Object { }
}

namespace Com.Umeng.Analytics
{
    public class MobclickAgent : Java.Lang.Object
    {
        public sealed class PageMode : Java.Lang.Object { }
    }
}

namespace Com.Umeng.Commonsdk.Debug
{
    public class UMLog : Java.Lang.Object { }
}

namespace Com.Tencent.MM.Opensdk.Modelbase
{
    public abstract class BaseReq : Java.Lang.Object { }
    public abstract class BaseResp : Java.Lang.Object { }
}

namespace Com.Tencent.MM.Opensdk.Modelmsg
{
    public class WXMediaMessage : Java.Lang.Object { }

    public class SendMessageToWX : Java.Lang.Object
    {
        public class Resp : Com.Tencent.MM.Opensdk.Modelbase.BaseResp { }
    }
}

namespace Com.Tencent.MM.Opensdk.Openapi
{
    public interface IWXAPIEventHandler : IJavaObject { }
    public interface ISendReqCallback : IJavaObject { }
}

namespace Com.Tencent.Tauth
{
    public class UiError : Java.Lang.Object { }
}

namespace Com.Tencent.Open.Apireq
{
    public class BaseResp : Java.Lang.Object { }
}
