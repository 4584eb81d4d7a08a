/*
 * Declares an empty JPushMessageService subclass as a non-exported service receiving the declared
 * message intent in the app's package category.
 */
using Android.App;
using CN.Jpush.Android.Service;
using Android.Content;
using System.Text.Json;
using System.Web;
using Android.Media;
using AndroidX.Core.App;

namespace solmetra.cn.Push
{
    [Service(Enabled = true, Exported = false, Name = "cn.com.solmetra.haitaomi.jService")]
    [IntentFilter(new string[] { "cn.jpush.android.intent.SERVICE_MESSAGE" }, Categories = new string[] { "cn.com.solmetra.haitaomi" })]
    public class jService : JPushMessageService
    {
    }
}
