using CommunityToolkit.Maui;
using Microsoft.Maui.LifecycleEvents;
using Microsoft.Extensions.Options;
using solmetra.cn.ViewModels;
using solmetra.cn.services;
using solmetra.cn.Controls;
using CommunityToolkit.Mvvm.Messaging;
using solmetra.cn.Share;
using solmetra.cn.Push;
#if ANDROID
using solmetra.cn.Platforms.Android;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Handlers;
using Android.Webkit;
using Android.OS;
using Android.Content;
using AndroidX.Core.Content;
using Android.Provider;
using Java.Lang;
using Android.Media;
using System.Threading.Tasks;
using Android.App;
using Android.Telecom;
using Android.Graphics;
using Android.Runtime;
using CN.Jpush.Android.Api;
using Java.IO;
using Java.Net;
#endif



namespace solmetra.cn;
public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {

        AddressConfig.IsDev = false;
        var builder = MauiApp.CreateBuilder();
        builder
            .UseMauiApp<App>()
            .UseMauiCommunityToolkit()
            .ConfigureFonts(fonts =>
            {
                fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");
                fonts.AddFont("OpenSans-Semibold.ttf", "OpenSansSemibold");
            })
          
              .ConfigureMauiHandlers((handlers) =>
              {
                 
              }).ConfigureLifecycleEvents((lifecycle) =>
              {

                  
              });

              builder.Services.Configure<WebApiClientOptions>(options =>
              {
                  options.BaseAddress = AddressConfig.APIAddress;
                  options.Timeout = TimeSpan.FromSeconds(120);
                  options.htId = "YOUR_HT_ID";
                  options.htPwd = "YOUR_HT_PASSWORD";
              });
        builder.Services.AddTransientPopup<CustomLoading, CustomLoadingViewModel>();
        builder.Services.AddTransientPopup<CustomAlertPage, CustomAlertPageViewModel>();
       
        builder.Services.AddSingleton<IWebApiClient, WebApiClient>();

        builder.Services.AddSingleton<WebViewPageViewModel>();
        builder.Services.AddSingleton<IAPIService, HtAPIService>();
        builder.Services.AddSingleton<WebViewPaymentHandler>();

        builder.Services.AddSingleton<IPushService, PushServiceAndroid>();
        builder.Services.AddSingleton<IUmengShareService, UmengShareAndroidService>();

        builder.Services.AddSingleton<IAlipayService, solmetra.cn.Platforms.Android.AlipayServiceAndroid>();
        CustomizeWebViewHandler();

        var res= builder.Build();
        
       
       

        return res;


    }
   
   
   
    private static async void HandleAppLink(string url)
    {
        if (Uri.TryCreate(url, UriKind.RelativeOrAbsolute, out var appLinkUri))
        {
            await Task.Delay(500);
            // 通过 Application.Current.SendOnAppLinkRequestReceived 处理 App Link
            Microsoft.Maui.Controls.Application.Current?.SendOnAppLinkRequestReceived(appLinkUri);
        }
    }
   
    static void CustomizeWebViewHandler()
    {
#if ANDROID
        WebViewHandler.Mapper.ModifyMapping(
            "WebChromeClient",
            (handler, view, args) =>
            {
                var platformView = (Android.Webkit.WebView)handler.PlatformView;
                platformView.Settings.MixedContentMode = Android.Webkit.MixedContentHandling.AlwaysAllow;
                platformView.Settings.SetGeolocationEnabled(true);
                platformView.Settings.JavaScriptCanOpenWindowsAutomatically = true;
                //enable JavaScript
                platformView.Settings.JavaScriptEnabled = true;
                platformView.SetWebChromeClient(new MyWebChromeClient(handler));
              
            }
        );
#endif
    }
}
