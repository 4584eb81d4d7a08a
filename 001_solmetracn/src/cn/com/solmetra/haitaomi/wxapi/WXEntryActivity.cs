/*
 * Declares an exported, single-top Android activity with a fixed wxapi class name. All of its
 * behaviour is inherited from the Umeng WXCallbackActivity.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Com.Umeng.Socialize.Weixin.View;

namespace cn.com.solmetra.haitaomi.wxapi
{
    [Activity(Label = "@string/app_name",
        Name = "cn.com.solmetra.haitaomi.wxapi.WXEntryActivity",
        Exported = true,
        TaskAffinity = "XXX",
        LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
    public class WXEntryActivity : WXCallbackActivity
    {
    }
}
