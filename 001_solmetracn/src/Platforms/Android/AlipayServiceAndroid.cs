/*
 * Android implementation of the Alipay service: it checks whether the Alipay app is installed and
 * starts a payment from a URL through the SDK's PayTask. Pay turns the SDK's callback style into a
 * Task by handing a TaskCompletionSource to H5PayCallback, and the failure paths in this class
 * complete with status 6002 and a memo instead of throwing.
 */
using Android.App;
using Com.Alipay.Sdk.App;
using Java.Lang;
using Microsoft.Maui.ApplicationModel;
using global::Android.Content.PM;
using solmetra.cn.services;

namespace solmetra.cn.Platforms.Android
{
    public class AlipayServiceAndroid : solmetra.cn.services.IAlipayService
    {
        public bool IsAlipayInstalled()
        {
            try
            {
                // GetPackageInfo throws when the package is absent, so the catch, not the null
                // check, is what normally yields false; a null PackageManager also gives false.
                var info = global::Android.App.Application.Context.PackageManager?.GetPackageInfo("com.eg.android.AlipayGphone", 0);
                return info != null;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        public async Task<AlipayResult> Pay(string payUrl)
        {
            var tcs = new TaskCompletionSource<AlipayResult>();

            try
            {
                // The SDK call runs on a pool thread; this await only covers the interception
                // attempt, while the payment result comes from awaiting tcs.Task below.
                await Task.Run(() =>
                {
                    try
                    {
                        var activity = Platform.CurrentActivity;
                        if (activity == null)
                        {
                            tcs.SetResult(new AlipayResult 
                            { 
                                ResultStatus = 6002, 
                                Memo = "当前没有活动的 Activity，请确保应用已正确初始化" 
                            });
                            return;
                        }

                        var payTask = new PayTask(activity);
                        var callback = new H5PayCallback(tcs);

                        // When the SDK accepts the URL, completing tcs is left to the callback;
                        // only a refused URL is completed here.
                        bool isIntercepted = payTask.PayInterceptorWithUrl(payUrl, true, callback);
                        if (!isIntercepted)
                        {
                            tcs.SetResult(new AlipayResult 
                            { 
                                ResultStatus = 6002, 
                                Memo = "支付拦截失败" 
                            });
                        }
                    }
                    catch (System.Exception ex)
                    {
                        tcs.SetResult(new AlipayResult 
                        { 
                            ResultStatus = 6002, 
                            Memo = $"支付异常: {ex.Message}" 
                        });
                    }
                });

                return await tcs.Task;
            }
            catch (System.Exception ex)
            {
                return new AlipayResult 
                { 
                    ResultStatus = 6002, 
                    Memo = $"支付异常: {ex.Message}" 
                };
            }
        }
    }
}
