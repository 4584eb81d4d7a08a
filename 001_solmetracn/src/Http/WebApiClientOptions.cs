/*
 * Holds settings for a web API client: base address, credentials and a request timeout.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace solmetra.cn.Http;

public class WebApiClientOptions
{
    public string BaseAddress { get; set; } = "";
    public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(30);
    public string htId { get; set; }
    public string htPwd { get; set; }
}
