// Stand-in for the vendor SDKs that the app calls (JPush, Umeng U-Link/share/login, Tencent, Alipay,
// Douyin). Called members only; each does its part locally and prints what it does.
using System.Web;
using Android.App;
using Android.Content;
using Android.Runtime;
using Com.Umeng.Socialize.Bean;

namespace CN.Jpush.Android.Api
{
    /// <summary>Push: remembers what the app set on this device and prints it.</summary>
    public static class JPushInterface
    {
        public static bool Initialized { get; private set; }
        public static bool Resumed { get; private set; }
        public static string Alias { get; private set; }
        public static IReadOnlyCollection<string> Tags { get; private set; } = Array.Empty<string>();
        public static int Badge { get; private set; }

        /// <summary>
        /// These setters only keep the value in a static property, so no push server hears of them.
        /// </summary>
        public static void Init(Context context) { Initialized = true; Console.WriteLine("[push] init"); }
        public static void ResumePush(Context context) { Resumed = true; Console.WriteLine("[push] resume"); }
        public static void SetAlias(Context context, int sequence, string alias) { Alias = alias; Console.WriteLine($"[push] alias {alias}"); }
        public static void SetTags(Context context, int sequence, ICollection<string> tags)
        {
            Tags = tags.ToArray();
            Console.WriteLine($"[push] tags {string.Join(",", Tags)}");
        }
        public static void SetBadgeNumber(Context context, int number) { Badge = number; Console.WriteLine($"[push] badge {number}"); }
    }
}

namespace CN.Jpush.Android.Service
{
    public class JCommonService : global::Android.App.Service { }
    public class JPushMessageService : global::Android.App.Service { }
}

namespace Com.Umeng.Umlink
{
    /// <summary>U-Link: hands a link's query to the listener once the link is resolved, later, on the main thread.</summary>
    public static class MobclickLink
    {
        public static void HandleUMLinkURI(Context context, global::Android.Net.Uri uri, IUMLinkListener listener)
        {
            // Nothing is resolved through Umeng's service: the link's own query string becomes the
            // parameters, and a link with no query gets no callback at all.
            if (uri == null || !System.Uri.TryCreate(uri.ToString(), UriKind.Absolute, out var link) || link.Query.Length < 2)
                return;
            var query = HttpUtility.ParseQueryString(link.Query);
            var parameters = new JavaDictionary<string, string>();
            foreach (var key in query.AllKeys.Where(k => k != null))
                parameters[key] = query[key];
            var main = SynchronizationContext.Current;
            if (main == null) listener.OnLink(link.AbsolutePath, parameters);
            else main.Post(_ => listener.OnLink(link.AbsolutePath, parameters), null);
        }
    }
}

namespace Com.Umeng.Socialize
{
    public interface IUMAuthListener : IJavaObject
    {
        void OnAuthStart(SHARE_MEDIA platform);
        void OnAuthComplete(SHARE_MEDIA platform, int action, IDictionary<string, string> data);
        void OnAuthError(SHARE_MEDIA platform, int action, Java.Lang.Throwable error);
        void OnAuthCancel(SHARE_MEDIA platform, int action);
    }

    public class UMShareConfig : Java.Lang.Object
    {
        public bool IsNeedAuthOnGetUserInfo { get; private set; }
        public void InvokeIsNeedAuthOnGetUserInfo(bool value) => IsNeedAuthOnGetUserInfo = value;
    }

    /// <summary>Share and login: installed apps come from the device's package list, accounts from the device.</summary>
    public class UMShareAPI : Java.Lang.Object
    {
        static readonly UMShareAPI instance = new();

        /// <summary>The account signed in on the device for each platform (SHARE_MEDIA name -> uid, name).</summary>
        public static Dictionary<string, (string Uid, string Name)> SignedInAccounts { get; } = new();

        public static string PackageOf(SHARE_MEDIA platform) => platform.Name switch
        {
            "WEIXIN" or "WEIXIN_CIRCLE" => "com.tencent.mm",
            "SINA" => "com.sina.weibo",
            "QQ" => "com.tencent.mobileqq",
            _ => "com.ss.android.ugc.aweme",
        };

        public static void SetSmartEnable(bool enable) { }
        public static UMShareAPI Get(Context context) => instance;
        public UMShareConfig Config { get; private set; }
        public void SetShareConfig(UMShareConfig config) => Config = config;
        /// <summary>
        /// Empty here, while Umeng passes the result on to the platform handler that started the
        /// login or share.
        /// </summary>
        public void OnActivityResult(int requestCode, int resultCode, Intent data) { }

        public bool IsInstall(Activity activity, SHARE_MEDIA platform) =>
            global::Android.Content.PM.PackageManager.InstalledPackages.Contains(PackageOf(platform));

        /// <summary>
        /// Answers at once from SignedInAccounts instead of opening the platform's app to
        /// authorize.
        /// </summary>
        public void GetPlatformInfo(Activity activity, SHARE_MEDIA platform, IUMAuthListener listener)
        {
            listener.OnAuthStart(platform);
            if (IsInstall(activity, platform) && SignedInAccounts.TryGetValue(platform.Name, out var account))
                listener.OnAuthComplete(platform, 2, new Dictionary<string, string> { ["uid"] = account.Uid, ["name"] = account.Name });
            else
                listener.OnAuthCancel(platform, 2);
        }
    }

    public static class PlatformConfig
    {
        static void Set(string platform, string key) => Console.WriteLine($"[share] platform {platform} {key}");
        public static void SetSinaWeibo(string key, string secret, string redirectUrl) => Set("SINA", $"{key} {redirectUrl}");
        /// <summary>
        /// The file provider setters do nothing, and the secrets passed to the other setters are
        /// not kept.
        /// </summary>
        public static void SetSinaFileProvider(string authority) { }
        public static void SetQQZone(string id, string key) => Set("QQ", id);
        public static void SetQQFileProvider(string authority) { }
        public static void SetWeixin(string id, string secret) => Set("WEIXIN", id);
        public static void SetWXFileProvider(string authority) { }
        public static void SetBytedance(string clientKey, string clientSecret, string secret, string scope) => Set("BYTEDANCE", clientKey);
    }

    public class ShareAction : Java.Lang.Object
    {
        SHARE_MEDIA platform;
        Media.UMWeb media;
        public ShareAction(Activity activity) { }
        public ShareAction SetPlatform(SHARE_MEDIA platform) { this.platform = platform; return this; }
        public ShareAction WithMedia(Media.UMWeb web) { media = web; return this; }
        /// <summary>
        /// Prints the share instead of opening the chosen platform's share screen.
        /// </summary>
        public void Share() =>
            Console.WriteLine($"[share] {platform} url={media?.Url} title={media?.Title} text={media?.Description} thumb={media?.Thumb?.Url}");
    }
}

namespace Com.Umeng.Socialize.Media
{
    public class UMImage : Java.Lang.Object
    {
        public UMImage(Context context, string url) { Url = url; }
        public string Url { get; }
    }

    public class UMWeb : Java.Lang.Object
    {
        public UMWeb(string url) { Url = url; }
        public string Url { get; }
        public string Title { get; set; }
        public string Description { get; set; }
        public UMImage Thumb { get; private set; }
        public void SetThumb(UMImage thumb) => Thumb = thumb;
    }
}

namespace Com.Umeng.Socialize.Weixin.View
{
    public class WXCallbackActivity : Activity { }
}

namespace Com.Tencent.Tauth
{
    public class Tencent : Java.Lang.Object
    {
        public static bool IsPermissionGranted { get; private set; }
        public static void SetIsPermissionGranted(bool granted) => IsPermissionGranted = granted;
    }
}

namespace Com.Alipay.Sdk.Util
{
    public class H5PayResultModel : Java.Lang.Object
    {
        public string ResultCode { get; set; }
    }

    public interface IH5PayCallback : IJavaObject
    {
        void OnPayResult(H5PayResultModel result);
    }
}

namespace Com.Alipay.Sdk.App
{
    using Com.Alipay.Sdk.Util;

    /// <summary>Alipay H5 pay: no payment can be made here, so it answers unpaid (6001, cancelled).</summary>
    public class PayTask : Java.Lang.Object
    {
        static string resultCode = "6001";

        /// <summary>For a test's own call only: the code the next payments answer with.</summary>
        public static void AnswerForTest(string code) => resultCode = code;

        public PayTask(Activity activity) { }

        public bool PayInterceptorWithUrl(string url, bool isShowPayLoading, IH5PayCallback callback)
        {
            if (url == null || !url.Contains("mclient.alipay.com"))
                return false;
            Console.WriteLine($"[alipay] pay {url}");
            Task.Run(() => callback.OnPayResult(new H5PayResultModel { ResultCode = resultCode }));
            return true;
        }
    }
}

namespace Com.Bytedance.Sdk.Open.Aweme
{
    public class DouYinOpenApiFactory : Java.Lang.Object { }
}

namespace Com.Bytedance.Sdk.Open.Aweme.Common.Model
{
    public class BaseReq : Java.Lang.Object { }
    public class BaseResp : Java.Lang.Object { }
}

namespace Com.Bytedance.Sdk.Open.Aweme.Common.Handler
{
    using Com.Bytedance.Sdk.Open.Aweme.Common.Model;

    public interface IApiEventHandler : IJavaObject
    {
        void OnReq(BaseReq req);
        void OnResp(BaseResp resp);
        void OnErrorIntent(Intent intent);
    }
}
