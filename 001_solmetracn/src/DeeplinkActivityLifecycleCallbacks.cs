using Android.App;
using Android.OS;
using Com.Umeng.Umlink;

namespace solmetra.cn;

public class DeeplinkActivityLifecycleCallbacks : Java.Lang.Object, Android.App.Application.IActivityLifecycleCallbacks
{
    public void OnActivityCreated(Activity activity, Bundle? savedInstanceState)
    {
        var intentAction = activity.Intent.Action;
        
        // Only view intents are passed to the link service at creation; launcher and other starts
        // are ignored.
        if (intentAction == "android.intent.action.VIEW")
        {
            MobclickLink.HandleUMLinkURI(activity, activity.Intent?.Data, new APPUMLinkListener());
        }
        
       
    }

    public void OnActivityDestroyed(Activity activity)
    {
    }

    public void OnActivityPaused(Activity activity)
    {
    }

    /// <summary>
    /// The intent is checked on every resume; a view link's data is cleared once it is handled,
    /// so returning to the same activity does not repeat it.
    /// </summary>
    public void OnActivityResumed(Activity activity)
    {
        var intent = activity.Intent;
        if (intent != null)
        {
            MobclickLink.HandleUMLinkURI(activity, intent.Data, new APPUMLinkListener());
        }
        
        // 处理自定义URL scheme
        if (intent?.Data != null && intent.Action == "android.intent.action.VIEW")
        {
            var url = intent.DataString;
            // 导航到相应页面
            ((App)MauiApplication.Current.Application).NavigateToDeepLink(url);
            intent.SetData(null);
        }
    }

    public void OnActivitySaveInstanceState(Activity activity, Bundle? outState)
    {
    }

    public void OnActivityStarted(Activity activity)
    {
    }

    public void OnActivityStopped(Activity activity)
    {
    }
}
