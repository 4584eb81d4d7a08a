using MauiAndroidHost;
using solmetra.cn;
using solmetra.cn.ViewModels;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace solmetra.Tests;

/// <summary>Runs a class's tests in the order of their names: the jobs share one running app.</summary>
public sealed class ByName : ITestCaseOrderer
{
    public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase =>
        testCases.OrderBy(t => t.TestMethod.Method.Name, StringComparer.Ordinal);
}

/// <summary>What a person does with the running app, and what the tests read from it.</summary>
public abstract class OnDevice(AppFixture app)
{
    protected AppFixture App => app;
    protected WebViewPage Page => (WebViewPage)App.Phone.Page;
    protected WebViewPageViewModel Vm => (WebViewPageViewModel)Page.BindingContext;
    protected static string Site => AddressConfig.WebUrl;

    protected static Task<T> OnUi<T>(Func<T> f) => AndroidPlatform.Ui.Invoke(f);
    protected static Task<T> OnUi<T>(Func<Task<T>> f) => AndroidPlatform.Ui.Invoke(f);
    protected static Task OnUi(Action a) => AndroidPlatform.Ui.Invoke(a);

    protected Task<string> Screen() => App.Phone.ScreenAsync();
    protected Task<string> Js(string script) => OnUi(() => Page.webView.EvaluateJavaScriptAsync(script));
    protected Task<string> Url() => Js("window.location.href");

    protected async Task<string> UntilScreen(string text, int ms = 15000)
    {
        string screen = null;
        await AppFixture.Until(async () => (screen = await Screen()).Contains(text), ms);
        return screen;
    }

    protected async Task UntilUrl(string url, int ms = 15000) =>
        await AppFixture.Until(async () => await Url() == url && await Js("document.readyState") == "complete", ms);

    /// <summary>Waits until the device printed the text, and hands back all it printed meanwhile.</summary>
    protected async Task<string> UntilOutput(string text, int ms = 15000)
    {
        var output = "";
        await AppFixture.Until(() => Task.FromResult((output += App.TakeOutput()).Contains(text)), ms);
        return output;
    }

    /// <summary>Taps it once it is on the screen, as a person waits for a button to appear.</summary>
    protected async Task Tap(string what)
    {
        try { await AppFixture.Until(() => App.Phone.TapAsync(what), 5000); }
        catch (TimeoutException) { Assert.Fail($"nothing to tap: {what}\n{await Screen()}"); }
    }

    /// <summary>Clicks the element once the topmost web view shows it.</summary>
    protected async Task Click(string selector)
    {
        var found = $"document.querySelector({System.Text.Json.JsonSerializer.Serialize(selector)}) !== null";
        try { await AppFixture.Until(async () => await OnUi(() => TopJs(found)) == "true"); }
        catch (TimeoutException) { Assert.Fail($"nothing to click: {selector}\n{await Screen()}"); }
        await App.Phone.ClickAsync(selector);
    }

    static Task<string> TopJs(string script) =>
        AndroidPlatform.Descendants(Application.Current.Windows[0].Page).OfType<WebView>()
            .Where(AndroidPlatform.IsShown).Last().EvaluateJavaScriptAsync(script);

    /// <summary>The site's page of links, opened from the home page.</summary>
    protected async Task Links()
    {
        await Home();
        await Click("#links");
        await UntilUrl(Site + "/links");
    }

    /// <summary>The site's home page in the main view, with no panel over it.</summary>
    protected async Task Home()
    {
        App.TakeOutput();
        await OnUi(() =>
        {
            Vm.ShowSharePannel = false;
            Vm.IsShowCartWizard = false;
            Vm.ShowAddCartSuccessPopup = false;
            Vm.ShowCartManualPannel = false;
            Vm.ShowCartManualBottomButton = false;
        });
        if (await Url() == Site + "/") return;
        // By way of another page: the app cancels a fourth load of the same page in a row.
        await Tap("我的");
        await UntilUrl(Site + "/mypage");
        await Tap("首页");
        await UntilUrl(Site + "/");
    }

    /// <summary>Opens a store from the site's home page, then the page at the path in it.</summary>
    protected async Task OpenStorePage(string store, string storePath, string link = null, string path = null)
    {
        await Home();
        await Click($"#store_{store}");
        await UntilUrl(AppFixture.Shop + storePath);
        if (link == null) return;
        await Click(link);
        await UntilUrl(AppFixture.Shop + path);
    }
}
