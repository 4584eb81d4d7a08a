/*
 * Declares an empty JCommonService subclass as a non-exported service in its own :pushcore
 * process.
 */
using Android.App;
using Android.Content;
using CN.Jpush.Android.Service;


namespace solmetra.cn.Push
{
    [Service(Enabled = true, Exported = false, Process = ":pushcore", Name = "cn.com.solmetra.haitaomi.JPushService")]
    [IntentFilter(new[] { "cn.jiguang.user.service.action" })]
    public class JPushService : JCommonService
    {
    }
}
