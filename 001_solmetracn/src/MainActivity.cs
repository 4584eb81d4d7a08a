/*
 * The main launcher activity, which also receives "haitaomi"-scheme view intents, passes incoming
 * link data to the Umeng link handler. On create, it does this only if the user has agreed to the
 * privacy policy, and it also clears the push badge and all notifications on a background task.
 * New intents go to the same handler without checking that flag. Activity results complete any
 * pending web file chooser request and are then forwarded to the Umeng share API. A separate
 * lifecycle callbacks class sends the intent data of each created or resumed activity to the link
 * handler as well.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Webkit;
using solmetra.cn.Platforms.Android;
using Android.Net;
using AndroidX.Browser.Trusted;
using Android.Provider;
using CN.Jpush.Android.Api;
using Android.Graphics;
using CommunityToolkit.Mvvm.Messaging;
using solmetra.cn.ViewModels;
using Com.Umeng.Umlink;
using Com.Umeng.Socialize;

namespace solmetra.cn;
/// <summary>
/// With SingleTask, a link opened while this activity already exists arrives through OnNewIntent
/// instead of creating a new instance.
/// </summary>
[Activity(
	Theme = "@style/Maui.SplashTheme",
	MainLauncher = true,
	LaunchMode = LaunchMode.SingleTask,
	Exported =true,
	ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density)]
[IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }, DataSchemes = new[] { "haitaomi" }, AutoVerify = true)]

public class MainActivity : MauiAppCompatActivity
{
	protected override void OnCreate(Bundle savedInstanceState)
	{
		base.OnCreate(savedInstanceState);
        // Without agreement, neither the notification reset nor link handling runs during
        // creation.
        bool agreedToPolicy = Preferences.Get("AgreedToPrivacyPolicy", false);
        if (agreedToPolicy)
        {
			Task.Run(()=> {
				//重置角标
				JPushInterface.SetBadgeNumber(this, 0);
				//清空通知栏
				NotificationManager nMgr = (NotificationManager)GetSystemService(NotificationService);
				nMgr.CancelAll();
				
			}) ;
			MobclickLink.HandleUMLinkURI(this, this.Intent?.Data, new APPUMLinkListener());
		}
	}
	protected override void OnNewIntent(Intent intent) { 
		base.OnNewIntent(intent);
		if (intent != null)
		{

            MobclickLink.HandleUMLinkURI(this, intent.Data, new APPUMLinkListener());
		}
				
		
	}


    protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
    {
        base.OnActivityResult(requestCode, resultCode, data);

        // The chooser callback is held statically on MyWebChromeClient. It is set to null after
        // one reply, so a later result never reaches a callback that has already been answered.
        if (MyWebChromeClient._filePathCallback != null)
        {
            // A non-OK result sends null. An OK result with no data URI passes null to
            // ResultCallback, which replaces it with the stored photo URI.
            if (resultCode != Result.Ok) MyWebChromeClient._filePathCallback.OnReceiveValue(null);
            else new ResultCallback(MyWebChromeClient._filePathCallback, MyWebChromeClient._photoURI).OnReceiveValue(data?.Data == null ? null : new Android.Net.Uri[] { data.Data });
            MyWebChromeClient._filePathCallback = null;
        }

        // This runs for every result, whether or not a chooser was pending.
        UMShareAPI.Get(this).OnActivityResult(requestCode, (int)resultCode, data);

    }

    // Wraps the chooser callback. A null value is turned into a one-element array holding
    // photoURI, and any other value is passed through unchanged.
    private class ResultCallback : Java.Lang.Object, IValueCallback
    {
        private IValueCallback filePathCallback;
        private Android.Net.Uri photoURI;

        public ResultCallback(IValueCallback filePathCallback, Android.Net.Uri photoURI)
        {
            this.filePathCallback = filePathCallback;
            this.photoURI = photoURI;
        }

        public void OnReceiveValue(Java.Lang.Object value)
        {
            if (value == null)
            {
                filePathCallback.OnReceiveValue(new Android.Net.Uri[] { photoURI });
            }
            else
            {
                filePathCallback.OnReceiveValue(value);
            }
        }
    }



}





public class MyActivityLifecycleCallbacks : Java.Lang.Object, Android.App.Application.IActivityLifecycleCallbacks
{
    public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
    {
		MobclickLink.HandleUMLinkURI(activity, activity.Intent?.Data, new APPUMLinkListener());

	}

    public void OnActivityDestroyed(Activity activity)
    {

    }

    public void OnActivityPaused(Activity activity)
    {

    }

    public void OnActivityResumed(Activity activity)
    {
        
            // Each resume passes the current intent's data to the handler again, not only the
            // first resume.
            var intent = activity.Intent;

            if (intent != null)
            {
			MobclickLink.HandleUMLinkURI(activity, intent.Data, new APPUMLinkListener());
			}

    }

    public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
    {

    }

    public void OnActivityStarted(Activity activity)
    {
    
    }

    public void OnActivityStopped(Activity activity)
    {
        
    }
}
