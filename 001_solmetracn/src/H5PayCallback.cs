/*
 * Turns an Alipay H5 pay callback into an AlipayResult and completes the awaiting
 * TaskCompletionSource with it.
 */
using System.Threading.Tasks;
using Com.Alipay.Sdk.App;
using Com.Alipay.Sdk.Util;
using solmetra.cn.services;

namespace solmetra.cn;

public class H5PayCallback : Java.Lang.Object, IH5PayCallback
{
    private readonly TaskCompletionSource<AlipayResult> _tcs;

    public H5PayCallback(TaskCompletionSource<AlipayResult> tcs)
    {
        _tcs = tcs;
    }

    public void OnPayResult(H5PayResultModel? result)
    {
        // A ResultCode such as "9000" parses to 9000; a non-numeric code becomes 6002.
        var alipayResult = new AlipayResult()
        {
            ResultStatus = int.TryParse( result.ResultCode, out var resultStatus) ? resultStatus : 6002
        };

        // A TaskCompletionSource accepts SetResult only once.
        _tcs.SetResult(alipayResult);

    }
}
