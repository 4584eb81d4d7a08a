/*
 * Drives the single running app through its launch, consent, link interception, login and
 * store-page flows. Each test checks the printed screen tree, the web view's URL, results of
 * scripts run in the page, or the device output. All tests share the one app and site started by
 * the app collection fixture, so each starts from whatever page, preferences and session the
 * previous test left. For that reason several tests first go home or to a known page, and the
 * login test ends logged in again. Screen lines are matched as a kind, padding and content, such
 * as "button 同意".
 */
using CN.Jpush.Android.Api;
using solmetra.cn;
using Xunit;

namespace solmetra.Tests;

[Collection("app"), TestCaseOrderer("solmetra.Tests.ByName", "solmetra.Tests")]
public partial class Jobs(AppFixture app) : OnDevice(app)
{
    [Fact]
    public async Task Job01_launch_opens_the_site_with_the_app_user_agent_and_logs_in_to_the_api()
    {
        // The first screen was captured by the fixture before any test acted, so it still holds
        // the startup URL with appstartup=1 and the consent popup's button.
        Assert.Contains($"web    HTWebView {Site}/?appstartup=1", App.FirstScreen);
        Assert.Contains("button 同意", App.FirstScreen);
        // Only the suffix is checked, so whatever platform agent text precedes the mobileapp
        // marker may vary.
        Assert.EndsWith(" mobileapp/1.0.0", await Js("navigator.userAgent"));
        // API login completes some time after launch, so the flag is polled, for up to
        // AppFixture.Until's default 15 s, before the store menu state is checked.
        await AppFixture.Until(() => Task.FromResult(Vm.APILoginSuccess));
        Assert.Contains("button 店铺", await Screen());
        Assert.True(Vm.IsShowStoreMenu);
        Assert.False(Vm.HideStoreMenu);
    }

    [Fact]
    public async Task Job02_consent_popup_opens_its_links_in_the_main_view_and_agreeing_initialises_push_and_share()
    {
        // Before consent is given, a link inside the consent popup loads in the main web view, and
        // the popup is no longer on screen afterwards.
        await Click("a[href$='/policies/terms']");
        await UntilUrl(Site + "/policies/terms");
        Assert.DoesNotContain("button 同意", await Screen());

        // Going home brings the popup back, because consent has still not been given.
        await Tap("首页");
        await UntilScreen("button 同意");
        await Tap("同意");
        // The wait returns everything printed up to the WEIXIN share line. That text must also
        // contain the push init and resume lines and the UMConfigure call.
        var output = await UntilOutput("[share] platform WEIXIN");
        Assert.Contains("[push] init", output);
        Assert.Contains("[push] resume", output);
        Assert.Contains("[jni] com/umeng/commonsdk/UMConfigure.init", output);
        // Consent persists under AgreedToPrivacyPolicy, so loading home again no longer shows the
        // popup.
        Assert.True(Preferences.Get("AgreedToPrivacyPolicy", false));
        await Home();
        Assert.DoesNotContain("button 同意", await Screen());
    }

    [Fact]
    public async Task Job02_privacy_policy_page_shows_the_notice_and_agreeing_shows_the_main_page()
    {
        // The main page is kept so that, after agreeing, the window can be checked for this very
        // instance and not a new one.
        var main = Page;
        await OnUi(() => Application.Current.Windows[0].Page = new PrivacyPolicyPage());
        Assert.Contains("page PrivacyPolicyPage", await Screen());
        Assert.Contains("/policies/privacy", ((PrivacyPolicyViewModel)App.Phone.Page.BindingContext).HtmlContent);
        // This button's label has a space between its two characters, unlike the popup's, so the
        // tap hits the policy page's own button.
        await Tap("同 意");
        Assert.Same(main, App.Phone.Page);
        Assert.True(Preferences.Get("AgreedToPrivacyPolicy", false));
    }

    [Fact]
    public async Task Job03_special_links_are_intercepted()
    {
        // Once the links page has loaded, the three app functions must exist in the page and
        // XMLHttpRequest.open must carry the isAjaxRequest check.
        await Links();
        Assert.Equal("function", await Js("typeof getAppVersion"));
        Assert.Equal("function", await Js("typeof callAppPopup"));
        Assert.Equal("function", await Js("typeof browserOpenUrl"));
        Assert.Contains("isAjaxRequest", await Js("XMLHttpRequest.prototype.open.toString()"));

        await Click("#add");
        Assert.Contains("button 我知道了", await UntilScreen("button 我知道了"));
        await Tap("我知道了");
        Assert.DoesNotContain("我知道了", await Screen());

        // Each special link is answered by the app with a toast or a launcher open printed on the
        // device. The URL check after the last one shows that none of them left /links.
        await Click("#alert");
        await UntilOutput("[toast] 商品已下架");
        await Click("#openbrowser");
        await UntilOutput("[launcher] open https://www.example.org/");
        await Click("#weixin");
        await UntilOutput("[launcher] open weixin://dl/business/");
        await Click("#weibo");
        await UntilOutput("[launcher] open sinaweibo://splash");
        Assert.Equal(Site + "/links", await Url());

        // A page link, unlike the ones above, does navigate the web view.
        await Click("#pagecart");
        await UntilUrl(Site + "/cart");
    }

    [Fact]
    public async Task Job03_a_page_redirecting_to_itself_stops_after_three_loads()
    {
        await Home();
        var loads = 0;
        // Only loads whose URL ends in /self-redirect are counted, over a fixed 4 s window.
        // Accepting 3 or 4 means the loop must stop instead of repeating for the whole window.
        void Count(object s, WebNavigatedEventArgs e) { if (e.Url.EndsWith("/self-redirect")) loads++; }
        await OnUi(() => Page.webView.Navigated += Count);
        await Click("#links");
        await Click("#selfredirect");
        await Task.Delay(4000);
        // Removing the handler keeps later tests' navigations from reaching this finished counter.
        await OnUi(() => Page.webView.Navigated -= Count);
        Assert.InRange(loads, 3, 4);
    }

    [Fact]
    public async Task Job03_logged_in_site_navigation_sets_push_alias_and_saves_cookies_and_logout_clears_them()
    {
        await Home();
        await Click("#login");
        await UntilUrl(Site + "/login?id=1001");
        await Click("#home");
        await UntilUrl(Site + "/");
        // After the next navigation the app takes member 1001 from the site: it becomes the push
        // alias and tag, and the member cookie is saved in preferences.
        await AppFixture.Until(() => Task.FromResult(JPushInterface.Alias == "1001"));
        Assert.Contains("1001", JPushInterface.Tags);
        Assert.Contains("htMberId=1001", Preferences.Get("saved_cookies", ""));
        Assert.True(await OnUi(() => Vm.GetMemberIDfromCookie()));

        await Click("#logout");
        await UntilUrl(Site + "/logout");
        // The default "x" makes a missing key fail the check instead of passing as an empty value.
        Assert.Equal("", Preferences.Get("saved_cookies", "x"));
        await Click("#home");
        await UntilUrl(Site + "/");
        // Logging back in leaves member 1001 signed in for the tests that follow.
        await Click("#login");
        await UntilUrl(Site + "/login?id=1001");
    }

    [Fact]
    public async Task Job04_a_store_link_opens_the_store_titled_with_its_name_and_the_top_bar_works()
    {
        // Store 1 is served from the shop host, a different origin from the site. Its page shows
        // the store name in the top bar and a grey #DCDCDC star, which means not a favourite.
        await OpenStorePage("1", "/amazon/");
        var screen = await UntilScreen("label  Shop One");
        Assert.Contains("image  favorite.png #DCDCDC", screen);
        Assert.Equal("1", Vm.DetailPage.StoreId);

        await Click("#other");
        await UntilUrl(AppFixture.Shop + "/amazon/help");
        // Back is tapped only once the web view can go back, so the tap steps back within the
        // store instead of leaving it.
        await AppFixture.Until(() => Task.FromResult(Page.webView.CanGoBack));
        await Tap("back.png");
        await UntilUrl(AppFixture.Shop + "/amazon/");
        // Closing the store returns to the site's /store page, and the bottom tabs then switch
        // between site pages.
        await Tap("close.png");
        await UntilUrl(Site + "/store");
        await Tap("代购");
        await UntilUrl(Site + "/agent");
        await Tap("我的");
        await UntilUrl(Site + "/mypage");
    }

    [Fact]
    public async Task Job05_detail_pages_show_the_bottom_actions_and_buy_buttons_open_the_cart_wizard()
    {
        await OpenStorePage("2", "/shop2/", "#p1", "/shop2/product/1");
        await UntilScreen("button 加入购物车");
        await Tap("back.png");
        await UntilUrl(AppFixture.Shop + "/shop2/");
        // Stepping back from store 2's product page to its list page must hide the add-to-cart
        // action again.
        await AppFixture.Until(async () => !(await Screen()).Contains("加入购物车"));

        await OpenStorePage("3", "/shop3/", "#item", "/shop3/item?id=7");
        await UntilScreen("button 加入购物车");
        // The page's own add-to-cart button is clicked only after observeBuyButtons is defined in
        // the page, and the click must then raise the notice popup.
        await AppFixture.Until(async () => await Js("typeof observeBuyButtons") == "function");
        await Click("#add-to-cart-button");
        await UntilScreen("button 我知道了");
        await Tap("我知道了");

        await OpenStorePage("1", "/amazon/", "#product", "/amazon/dp/B0001");
        await UntilScreen("button 分享");
    }
}
