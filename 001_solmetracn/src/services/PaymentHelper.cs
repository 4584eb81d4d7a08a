/*
 * Chooses how to pay an Alipay URL: through the native SDK when the Alipay app is installed,
 * otherwise by opening the URL in the system browser.
 */
using solmetra.cn.services;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Extensions.DependencyInjection;

namespace solmetra.cn.services
{
    public class PaymentHelper
    {
        private readonly IAlipayService _alipayService;

        /// <summary>
        /// Resolves IAlipayService once at construction; GetRequiredService throws when no
        /// implementation is registered.
        /// </summary>
        public PaymentHelper(IServiceProvider serviceProvider)
        {
            _alipayService = serviceProvider.GetRequiredService<IAlipayService>();
        }

        public async Task<AlipayResult> PayWithAlipay(string payUrl)
        {
            try
            {
                if (_alipayService.IsAlipayInstalled())
                {
                    return await _alipayService.Pay(payUrl);
                }
                else
                {
                    // The browser path returns status 8000 right after launching, without knowing
                    // whether payment completed; any exception, including one from Launcher,
                    // becomes status 6002.
                    await Launcher.OpenAsync(new Uri(payUrl));
                    return new AlipayResult
                    {
                        ResultStatus = 8000,
                        Memo = "已通过浏览器打开支付页面"
                    };
                }
            }
            catch (Exception ex)
            {
                return new AlipayResult
                {
                    ResultStatus = 6002,
                    Memo = $"支付发生异常: {ex.Message}"
                };
            }
        }
    }
}
