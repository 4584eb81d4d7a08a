/*
 * Checks rules of the app's logic. On plain view models, it tests which URLs count as a store's
 * detail page and how the favourite colour follows the favourite flag. Against the shared app
 * fixture, it tests login refusal, payment results shown as toasts, and the payment helper's
 * fallback. It also launches the app as its own device process, driven by a command script on
 * standard input, to see what ends it and what survives a restart.
 */
using System.Diagnostics;
using Android.Content.PM;
using Com.Alipay.Sdk.App;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using solmetra.cn;
using solmetra.cn.Http;
using solmetra.cn.services;
using solmetra.cn.ViewModels;
using woolaalab;
using Xunit;

namespace solmetra.Tests;

public class DetailPageRuleTests
{
    [Fact]
    public async Task A_store_page_is_a_detail_page_by_amazon_path_or_url_keyword_only_under_the_store_url()
    {
        // A URL counts when it starts with StoreUrl and contains URLKeyWord; another host fails
        // even with the keyword.
        var page = new DetailPageViewModel { StoreUrl = "http://shop/s2/", URLKeyWord = "/product/" };
        Assert.True(await page.IsDetailPage("http://shop/s2/product/1"));
        Assert.False(await page.IsDetailPage("http://shop/s2/list"));
        Assert.False(await page.IsDetailPage("http://other/s2/product/1"));
        // With an empty keyword, a product URL under this store no longer counts.
        page.URLKeyWord = "";
        Assert.False(await page.IsDetailPage("http://shop/s2/product/1"));
        // Under a store URL with /amazon/, a /dp/ path counts with no keyword; with
        // onlyCheckElement, a URL on another host can count by its path alone.
        page.StoreUrl = "http://shop/amazon/";
        Assert.True(await page.IsDetailPage("http://shop/amazon/dp/B1"));
        Assert.True(await page.IsDetailPage("http://x/macys/shop/product/shirt", onlyCheckElement: true));
    }

    [Fact]
    public async Task Directly_opened_counts_once_and_the_favourite_colour_follows_the_favourite()
    {
        // DirectlyOpen makes the first check true for any URL, and the second check with the flag
        // still set is false, so it counts once.
        var page = new DetailPageViewModel { DirectlyOpen = true, IsFavorite = true };
        Assert.True(await page.IsDetailPage("http://anywhere/"));
        // The colour is #FBA628 while IsFavorite is true, and gray once it is false.
        Assert.Equal(Color.FromArgb("#FBA628"), page.FavoriteColor);
        page.IsFavorite = false;
        Assert.False(await page.IsDetailPage("http://anywhere/"));
        Assert.Equal(Colors.Gray, page.FavoriteColor);
    }
}

[Collection("app")]
public class ServiceRuleTests(AppFixture app)
{
    [Fact]
    public async Task Login_with_refused_credentials_fails_and_a_favourite_without_a_token_is_refused()
    {
        // Credentials the fixture's API refuses make Login return false instead of throwing.
        var client = new WebApiClient(Options.Create(new WebApiClientOptions { BaseAddress = AppFixture.Api, htId = "YOUR_HT_ID", htPwd = "wrong" }), NullLogger<WebApiClient>.Instance);
        var api = new HtAPIService(client);
        Assert.False(await api.Login());
        // An HTTP 200 reply carrying responseCode 0 and an inner httpStatusCode 401 also counts as
        // a failed login.
        var (_, refused) = await WebApiClientTests.Exchange(c => new HtAPIService(c).Login(), 200, """{"responseCode":0,"httpStatusCode":401}""");
        Assert.False(refused);
        // This client never logged in, so it holds no bearer token, and the favourite request
        // yields null rather than a response model.
        var favourite = await client.PostAsync<solmetra.cn.Models.FavoriteStoreRequestModel, solmetra.cn.Models.BaseResponseModel>("/bkmk", new() { htMberId = "1001", storeId = "1" });
        Assert.Null(favourite);
    }

    [Fact]
    public async Task Payment_results_are_told_by_status()
    {
        var handler = new WebViewPaymentHandler(MauiApplication.Current.Services);
        const string url = "https://mclient.alipay.com/cashier/mobilepay.htm?t=1";
        // Each status code has its own toast: "x" gets the network-error text, and 4000 gets the
        // failure text followed by a reason after the colon.
        foreach (var (code, toast) in new[] { ("9000", "支付成功"), ("8000", "正在处理中，请稍后查看交易结果"), ("x", "网络连接错误，请稍后重试"), ("4000", "支付失败: ") })
        {
            PayTask.AnswerForTest(code);
            // Clears earlier output so only this round's toast is checked.
            app.TakeOutput();
            // The payment URL is handled and its result shown as a toast, yet TryHandleUrlAsync
            // still returns false.
            Assert.False(await handler.TryHandleUrlAsync(url));
            Assert.Contains($"[toast] {toast}", app.TakeOutput());
        }
        PayTask.AnswerForTest("6001");
        // A non-payment URL is not handled, so no toast appears whatever status is queued.
        Assert.False(await handler.TryHandleUrlAsync(AppFixture.Site + "/cart"));
        Assert.DoesNotContain("[toast]", app.TakeOutput());
    }

    [Fact]
    public async Task Payment_helper_opens_the_browser_without_alipay_and_pays_with_it()
    {
        var helper = new PaymentHelper(MauiApplication.Current.Services);
        const string url = "https://mclient.alipay.com/cashier/mobilepay.htm?t=2";
        app.TakeOutput();
        // With the package absent, the helper opens the URL through the launcher and reports 8000.
        Assert.Equal(8000, (await helper.PayWithAlipay(url)).ResultStatus);
        Assert.Contains($"[launcher] open {url}", app.TakeOutput());
        // Once the package counts as installed, the helper pays in-app and returns the pay task's
        // status; the package is removed afterwards so later tests see it absent.
        PackageManager.InstalledPackages.Add("com.eg.android.AlipayGphone");
        Assert.Equal(6001, (await helper.PayWithAlipay(url)).ResultStatus);
        PackageManager.InstalledPackages.Remove("com.eg.android.AlipayGphone");
    }
}

/// <summary>The device as its own process: what ends it.</summary>
[Collection("app")]
public class DeviceProcessTests
{
    /// <summary>
    /// page and storelink are escaped so their own slashes and colons stay inside their query
    /// values.
    /// </summary>
    internal static readonly string StoreLink = $"haitaomi://open?page={Uri.EscapeDataString(AppFixture.Shop + "/shop2/product/3")}&storeid=2&storename=Shop%20Two&storelink={Uri.EscapeDataString(AppFixture.Shop + "/shop2/")}";

    /// <summary>
    /// Runs the built device program on a data folder, feeds the command script on standard input,
    /// and returns the exit code and everything it printed. Output is read from the start while
    /// input is written. Waiting throws if the process runs past 60 seconds.
    /// </summary>
    internal static async Task<(int Code, string Output)> Run(string data, string commands, params string[] options)
    {
        var start = new ProcessStartInfo("dotnet", [AppFixture.Built("device"), "--data", data, .. options]) { RedirectStandardInput = true, RedirectStandardOutput = true };
        using var process = Process.Start(start);
        var output = process.StandardOutput.ReadToEndAsync();
        await process.StandardInput.WriteAsync(commands);
        using var timeout = new CancellationTokenSource(60000);
        await process.WaitForExitAsync(timeout.Token);
        return (process.ExitCode, await output);
    }

    [Fact]
    public async Task Declining_consent_ends_the_app_and_agreeing_and_the_login_are_kept_across_a_restart_after_a_deep_link()
    {
        // The three runs share this folder, so consent and login can carry from one run to the
        // next.
        var data = Directory.CreateTempSubdirectory("device-").FullName;
        // With --fresh and consent declined, the process exits with 0 before the main page ever
        // shows.
        var (code, output) = await Run(data, "wait 3000\ntap 不同意\nwait 30000\nscreen\n", "--fresh");
        Assert.Equal(0, code);
        Assert.DoesNotContain("page WebViewPage", output);
        await Run(data, $"wait 3000\ntap 同意\nclick #login\nwait 1500\nopen {StoreLink}\nwait 2000\nquit\n");
        (code, output) = await Run(data, "wait 3000\nscreen\nclick #member\nquit\n");
        Assert.Contains("[push] badge 0", output);
        Assert.DoesNotContain("button 同意", output);
        Assert.Contains("[device] clicked #member", output);
    }

    [Fact]
    public async Task Pressing_back_twice_quickly_ends_the_app()
    {
        // The first back press shows a toast asking for another; the second ends the process with
        // code 0.
        var (code, output) = await Run(Directory.CreateTempSubdirectory("device-").FullName, "wait 3000\nback\nback\nwait 30000\nscreen\n");
        Assert.Equal(0, code);
        Assert.Contains("[toast] 再按一次退出应用", output);
        Assert.DoesNotContain("page WebViewPage", output);
    }
}
