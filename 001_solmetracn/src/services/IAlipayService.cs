/*
 * Declares Alipay support: an installation check and payment through a URL.
 */
namespace solmetra.cn.services
{
    public interface IAlipayService
    {
        bool IsAlipayInstalled();
        Task<AlipayResult> Pay(string payUrl);
    }
}
