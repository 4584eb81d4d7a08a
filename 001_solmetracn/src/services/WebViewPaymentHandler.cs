/*
 * Watches URLs that a WebView is about to load. When a URL contains the Alipay mobile cashier
 * host, it hands the URL to the registered IAlipayService and reports the outcome to the user as a
 * toast. TryHandleUrlAsync is the entry point: it filters by host substring, awaits
 * ProcessAlipayUrl, then tells the caller to continue loading. ProcessAlipayUrl resolves the
 * service from the injected provider on every call, so a missing registration shows up at payment
 * time rather than at construction.
 */
using System;
using System.Threading.Tasks;
using System.Web;
using CommunityToolkit.Maui.Alerts;

namespace solmetra.cn.services
{
    /// <summary>
    /// WebView支付处理类，用于检测和处理支付宝支付请求
    /// </summary>
    public class WebViewPaymentHandler
    {
        /// <summary>
        /// Used only to resolve IAlipayService inside ProcessAlipayUrl.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;

        public WebViewPaymentHandler(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        /// <summary>
        /// 尝试处理URL，如果是支付请求则进行处理
        /// </summary>
        /// <param name="url">要处理的URL</param>
        /// <returns>true表示该URL已被处理（应该取消WebView加载），false表示不是支付URL，应该继续WebView加载</returns>
        public async Task<bool> TryHandleUrlAsync(string url)
        {
            System.Diagnostics.Debug.WriteLine($"WebViewPaymentHandler: 检查URL - {url}");
            
            // Only Alipay cashier URLs are passed to Pay.
            if (string.IsNullOrEmpty(url) || !url.Contains("mclient.alipay.com"))
            {
                System.Diagnostics.Debug.WriteLine("WebViewPaymentHandler: URL为空，继续WebView加载");
                // Null, empty and non-matching URLs return before the payment service is touched,
                // so an ordinary site page passes straight through.
                return false;
            }

            // 处理支付后让WebView继续加载URL
            await ProcessAlipayUrl(url);
            System.Diagnostics.Debug.WriteLine("WebViewPaymentHandler: 继续WebView加载URL");
            // The caller gets false whether or not Pay succeeded, because the outcome reaches the
            // user through toasts rather than through the return value.
            return false;
        }

        /// <summary>
        /// 处理支付宝支付URL
        /// </summary>
        private async Task ProcessAlipayUrl(string url)
        {
            try
            {
                System.Diagnostics.Debug.WriteLine($"WebViewPaymentHandler: 开始处理支付URL - {url}");
                
                // 获取支付宝服务（直接使用已注册的服务）
                var alipayService = _serviceProvider.GetService(typeof(IAlipayService)) as IAlipayService;
                
                // GetService yields null when the interface has no registration, and the as cast
                // gives null for an unrelated type. Either case ends with a toast instead of an
                // exception.
                if (alipayService == null)
                {
                    System.Diagnostics.Debug.WriteLine("WebViewPaymentHandler: IAlipayService未注册");
                    await Toast.Make("支付服务初始化失败").Show();
                    return;
                }

                // 调用现有的支付逻辑
                System.Diagnostics.Debug.WriteLine("WebViewPaymentHandler: 调用AlipayService.Pay");
                // The full cashier URL is passed unchanged, and the result is read only after Pay
                // completes.
                var result = await alipayService.Pay(url);
                System.Diagnostics.Debug.WriteLine($"WebViewPaymentHandler: 支付结果 - IsSuccess: {result.IsSuccess}, ResultStatus: {result.ResultStatus}");
                
                // 处理支付结果
                if (result.IsSuccess)
                {
                    System.Diagnostics.Debug.WriteLine("WebViewPaymentHandler: 支付成功");
                    // 支付成功
                    await Toast.Make("支付成功").Show();
                }
                else
                {
                    System.Diagnostics.Debug.WriteLine($"WebViewPaymentHandler: 支付失败，状态码: {result.ResultStatus}");
                    // 支付失败或取消
                    if (result.ResultStatus == 6001) // 用户取消
                    {
                        await Toast.Make("支付已取消").Show();
                    }
                    else if (result.ResultStatus == 6002) // 网络连接错误
                    {
                        await Toast.Make("网络连接错误，请稍后重试").Show();
                    }
                    else if (result.ResultStatus == 8000) // 正在处理中
                    {
                        await Toast.Make("正在处理中，请稍后查看交易结果").Show();
                    }
                    else
                    {
                        // Any status other than the three codes handled above falls through here
                        // and shows the service's Memo text.
                        await Toast.Make($"支付失败: {result.Memo}").Show();
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from resolving the service, from Pay or from a success or failure
                // toast end here. Only a toast failing inside this block would still reach
                // TryHandleUrlAsync.
                System.Diagnostics.Debug.WriteLine($"WebViewPaymentHandler处理支付失败: {ex.Message}");
                await Toast.Make($"支付操作异常: {ex.Message}").Show();
            }
        }
    }
}
