namespace solmetra.cn.Common;

public static class Constant
{
    /// <summary>
    /// Redirect url of the Weibo app registration (Weibo's default OAuth page).
    /// </summary>
    public const string SinaCallBackURL = "https://api.weibo.com/oauth2/default.html";
}
