using solmetra.cn;
using solmetra.cn.ViewModels;
using Xunit;

namespace solmetra.Tests;

[Collection("app")]
public class LaunchTests(AppFixture app)
{
    [Fact]
    public async Task Launch_opens_the_site_with_the_app_user_agent_and_logs_in_to_the_api()
    {
        Assert.Contains($"web    HTWebView {AddressConfig.WebUrl}/?appstartup=1", app.FirstScreen);
        Assert.Contains("button 同意", app.FirstScreen);
        var page = (WebViewPage)app.Phone.Page;
        Assert.EndsWith(" mobileapp/1.0.0", await page.webView.EvaluateJavaScriptAsync("navigator.userAgent"));
        var viewModel = (WebViewPageViewModel)page.BindingContext;
        await AppFixture.Until(() => Task.FromResult(viewModel.APILoginSuccess));
        Assert.True(viewModel.IsShowStoreMenu);
        Assert.False(viewModel.HideStoreMenu);
    }
}
