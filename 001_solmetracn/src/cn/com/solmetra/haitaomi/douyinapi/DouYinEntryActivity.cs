/*
 * Declares an exported, single-task Android activity that implements the Douyin SDK's
 * IApiEventHandler. Its Name attribute pins the Java class name to the douyinapi package path in
 * place of a generated one. OnCreate closes the activity straight after base setup.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using Com.Bytedance.Sdk.Open.Aweme.Common.Handler;
using Com.Bytedance.Sdk.Open.Aweme.Common.Model;
using Com.Bytedance.Sdk.Open.Aweme;
using Microsoft.Maui.Controls;
using Application = Android.App.Application;
using Android.Runtime;
using Android.Media;

namespace cn.com.solmetra.haitaomi.douyinapi
{
    /// <summary>
    /// DouYinEntryActivity
    /// </summary>
    [Activity(Name = "cn.com.solmetra.haitaomi.douyinapi.DouYinEntryActivity",
        Exported = true,
        TaskAffinity = "cn.com.solmetra.haitaomi",
        LaunchMode = Android.Content.PM.LaunchMode.SingleTask)]
    public class DouYinEntryActivity : Activity,
        IApiEventHandler
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Finishing inside OnCreate means the activity displays no screen of its own.
            Finish();
        }

        /// <summary>
        /// 处理意图出错时调用
        /// </summary>
        /// <param name="intent">意图</param>
        public void OnErrorIntent(Intent intent)
        {

        }
        public void OnReq(BaseReq req)
        {

        }

        public void OnResp(BaseResp resp)
        {


        }


    }
}
