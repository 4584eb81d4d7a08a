/*
 * Continues the shared-app tests with cart, favourite, share, social login, deep link, push,
 * payment, timeout, back button, manual cart and page dialog flows. Besides clicking the page and
 * tapping the screen, several tests act on the app directly. They build an API client aimed at a
 * closed port, change the member id or favourite flag, send messages and app link requests on the
 * UI thread, or add installed packages and signed-in accounts on the device side. Tests that
 * change the member id, saved cookies or signed-in accounts set them back before ending, so the
 * next test still sees member 1001.
 */
using System.Web;
using Android.Content.PM;
using CN.Jpush.Android.Api;
using Com.Umeng.Socialize;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Mvvm.Messaging;
using MauiAndroidHost;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using solmetra.cn;
using solmetra.cn.Commands;
using solmetra.cn.Http;
using solmetra.cn.services;
using woolaalab;
using Xunit;

namespace solmetra.Tests;

public partial class Jobs
{
    const string Shop = AppFixture.Shop;

    [Fact]
    public async Task Job06_add_to_cart_posts_the_page_and_shows_the_success_popup()
    {
        await OpenStorePage("2", "/shop2/", "#p1", "/shop2/product/1");
        var loading = false;
        // The handler records whether ShowPopup ever turned true during the request. The loading
        // popup can be gone by the time the success label shows, so a single check afterwards
        // could miss it.
        Vm.PropertyChanged += (s, e) => loading |= e.PropertyName == nameof(Vm.ShowPopup) && Vm.ShowPopup;
        await Tap("加入购物车");
        await UntilScreen("label  已成功加入购物车");
        Assert.True(loading);
        await UntilOutput("[toast] 提交商品上架申请成功");
        await Tap("去购物车");
        await UntilUrl(Site + "/cart");
        // The cart must list the exact product URL that was tapped, which shows the page address
        // reached the cart.
        Assert.Contains(Shop + "/shop2/product/1", await Js("document.querySelector('.cart-item').innerText"));
    }

    [Fact]
    public async Task Job06_add_to_cart_answers_a_spec_a_currency_or_a_not_for_sale_item_with_its_toast()
    {
        // Products 2, 3, 4 and 6 on store 2 each produce a different toast. The first three are a
        // missing spec, a missing currency and an item that is not for sale. Product 6 gives the
        // same failure toast as the unreachable-API test.
        foreach (var (item, toast) in new[] { ("2", "请选择规格"), ("3", "请选择价格的货币单位"), ("4", "不可以购买的商品"), ("6", "提交商品上架申请失败,请稍后重试") })
        {
            await OpenStorePage("2", "/shop2/", $"#p{item}", $"/shop2/product/{item}");
            await UntilScreen("button 加入购物车");
            await Tap("加入购物车");
            await UntilOutput($"[toast] {toast}");
        }
    }

    [Fact]
    public async Task Job06_an_unreachable_api_gives_the_error_and_the_failure_toasts()
    {
        await OpenStorePage("2", "/shop2/", "#p1", "/shop2/product/1");
        // The client points at port 1 on localhost, so its request cannot succeed. A fresh
        // HtAPIService wraps it and is tied to the current view model, which leaves the app's own
        // service untouched.
        var client = new WebApiClient(Options.Create(new WebApiClientOptions { BaseAddress = "http://localhost:1" }), NullLogger<WebApiClient>.Instance);
        var api = new HtAPIService(client);
        api.SetViewModel(Vm);
        // The command gets the app's popup service from the MAUI service provider and runs on the
        // UI thread. The failure must print both the request-error toast and the add-to-cart
        // failure toast.
        await OnUi(() => new AddCartCommand(Vm, api, MauiApplication.Current.Services.GetRequiredService<IPopupService>()).Execute(null));
        Assert.Contains("[toast] 接口请求错误", await UntilOutput("[toast] 提交商品上架申请失败,请稍后重试"));
    }

    [Fact]
    public async Task Job07_the_star_adds_and_removes_the_store_favourite()
    {
        await OpenStorePage("2", "/shop2/", "#p1", "/shop2/product/1");
        await Tap("favorite.png");
        await UntilOutput("[toast] 收藏成功");
        // The star turns gold (#FBA628) and stays gold when store 2's list page is opened again.
        // This shows the favourite is kept per store, not per page, until a second tap removes it.
        Assert.Contains("image  favorite.png #FBA628", await Screen());
        await OpenStorePage("2", "/shop2/");
        Assert.Contains("image  favorite.png #FBA628", await Screen());
        await Tap("favorite.png");
        await UntilOutput("[toast] 取消收藏成功");
        Assert.Contains("image  favorite.png #DCDCDC", await Screen());
    }

    [Fact]
    public async Task Job07_a_refused_favourite_request_gives_the_failure_toast()
    {
        await OpenStorePage("2", "/shop2/", "#p1", "/shop2/product/1");
        var member = Vm.HTMberId;
        // Clearing the member id makes both favourite requests fail. The flag is set directly so
        // that the second tap attempts a removal instead of another add.
        Vm.HTMberId = "";
        await Tap("favorite.png");
        await UntilOutput("[toast] 收藏失败");
        await OnUi(() => Vm.DetailPage.IsFavorite = true);
        await Tap("favorite.png");
        await UntilOutput("[toast] 取消收藏失败");
        // Restoring the member id keeps later tests acting as member 1001. This runs only if the
        // waits above succeed.
        Vm.HTMberId = member;
    }

    [Fact]
    public async Task Job08_share_copies_the_hub_link_and_shares_to_an_installed_app()
    {
        // Marking WeChat's package as installed makes the share panel offer the WeChat buttons.
        // The Weibo button stays absent.
        PackageManager.InstalledPackages.Add("com.tencent.mm");
        await OpenStorePage("2", "/shop2/", "#p1", "/shop2/product/1");
        await UntilScreen("button 分享");
        await Tap("分享");
        var screen = await UntilScreen("button 复制链接");
        Assert.Contains("button 朋友圈", screen);
        Assert.DoesNotContain("button 微博", screen);
        // The hub link carries the store id, the name encoded with + for spaces, the URL-encoded
        // shop host, and the product URL with from=1001, the logged-in member. Copying it must put
        // exactly this text on the clipboard.
        var link = $"{Site}/hub?storeid=2&storename=Shop+Two&storeurl={HttpUtility.UrlEncode(Shop)}&page={HttpUtility.UrlEncode(Shop + "/shop2/product/1?from=1001")}";
        await Tap("复制链接");
        await UntilOutput("[toast] 复制链接成功");
        Assert.Equal(link, await Clipboard.GetTextAsync());

        await Tap("分享");
        await UntilScreen("button 微信");
        await Tap("微信");
        // Sharing to WeChat prints the same hub link with the page's title, the fixed share text
        // and the product image as thumb.
        await UntilOutput($"[share] WEIXIN url={link} title=Item 1 text=亲，这件商品优购猫有卖哦，运费便宜时效快，推荐给你。 thumb={Shop}/img/item1.png");
    }

    [Fact]
    public async Task Job08_site_share_links_open_and_close_the_panel_for_the_site_page()
    {
        await Links();
        await Click("#shareopen");
        await UntilScreen("button 复制链接");
        await Tap("朋友圈");
        // For a site page the hub link's store fields are empty, and its page is the site URL with
        // the member's from parameter.
        var link = $"{Site}/hub?storeid=&storename=&storeurl=&page={HttpUtility.UrlEncode(Site + "/links?from=1001")}";
        await UntilOutput($"[share] WEIXIN_CIRCLE url={link} title=海淘链接");
        await Click("#shareopen");
        await UntilScreen("button 复制链接");
        // The site can also close the panel from its side through #shareclose.
        await Click("#shareclose");
        await AppFixture.Until(async () => !(await Screen()).Contains("复制链接"));
        // Without the og:image meta the thumb is empty, so the expected line ends right after
        // thumb=. The first share only checks the line up to the title.
        await Js("document.querySelector('meta[property=\"og:image\"]').remove()");
        await Click("#shareopen");
        await UntilScreen("button 复制链接");
        await Tap("朋友圈");
        await UntilOutput($"[share] WEIXIN_CIRCLE url={link} title=海淘链接 text=亲，这件商品优购猫有卖哦，运费便宜时效快，推荐给你。 thumb=\n");
        await Click("#shareopen");
        await UntilScreen("button 复制链接");
        // The panel's own close button closes it as well.
        await Tap("关闭");
        Assert.DoesNotContain("复制链接", await Screen());
    }

    [Fact]
    public async Task Job09_social_login_with_a_signed_in_app_account_logs_in_on_the_site()
    {
        PackageManager.InstalledPackages.Add("com.tencent.mm");
        // With WeChat installed and a WEIXIN account signed in, the WeChat login sends the
        // account's uid and URL-encoded name to the site. The Sina login, which has no signed-in
        // account, leaves the page on /links after a 1 s wait.
        UMShareAPI.SignedInAccounts["WEIXIN"] = ("wx42", "Alice & Bo");
        await Links();
        await Click("#sinalogin");
        await Task.Delay(1000);
        Assert.Equal(Site + "/links", await Url());
        await Click("#wechatlogin");
        await UntilUrl(Site + "/wechatlogin?uid=wx42&name=Alice+%26+Bo");
        await UntilOutput("[toast] 登录成功");
        // The account is cleared, and logout followed by login puts member 1001 back on the site
        // for the tests after this one.
        UMShareAPI.SignedInAccounts.Clear();
        await Home();
        await Click("#logout");
        await UntilUrl(Site + "/logout");
        await Click("#home");
        await UntilUrl(Site + "/");
        await Click("#login");
        await UntilUrl(Site + "/login?id=1001");
    }

    [Fact]
    public async Task Job10_deep_links_open_a_store_page_or_a_plain_page()
    {
        await Home();
        // The store deep link opens the product page titled with the store name, and DirectlyOpen
        // must then turn false.
        await App.Phone.OpenAsync(DeviceProcessTests.StoreLink);
        await UntilUrl(Shop + "/shop2/product/3");
        await UntilScreen("label  Shop Two");
        await AppFixture.Until(() => Task.FromResult(!Vm.DetailPage.DirectlyOpen));

        // The expected URL differs from the one sent in the storeid part, so the app rewrites the
        // page's query before loading it. The plain hub page shows no back button.
        await App.Phone.OpenAsync($"haitaomi://open?page={Uri.EscapeDataString(Site + "/hub?storeid=1a77astorename=x")}");
        await UntilUrl(Site + "/hub?storeid=1&storename=x");
        await AppFixture.Until(async () => !(await Screen()).Contains("back.png"));

        // At a cold start the link comes with the intent that creates the activity.
        // A later link, and one without a page, leave the start link behind.
        var later = $"open haitaomi://open?x=1\nopen haitaomi://open?page={Uri.EscapeDataString(Site + "/mypage")}\nwait 3000\nscreen\n";
        // A second device process starts cold with the store link on its command line. Its script
        // waits, prints the screen, opens a link without a page, opens one for /mypage, and prints
        // again. The first print must show store 2's product page with its actions, and the later
        // link must still reach /mypage.
        var (_, output) = await DeviceProcessTests.Run(Directory.CreateTempSubdirectory("device-").FullName, "wait 5000\nscreen\n" + later + "quit\n", "--link", DeviceProcessTests.StoreLink);
        Assert.Contains("label  Shop Two", output);
        Assert.Contains($"web    HTWebView {Shop}/shop2/product/3 ", output);
        Assert.Contains("button 加入购物车", output);
        Assert.Contains($"web    HTWebView {Site}/mypage ", output);
    }

    [Fact]
    public async Task Job10_app_links_open_their_page_and_deep_links_on_resume_go_through_the_app()
    {
        await Home();
        // App links are sent on the UI thread. One with store fields opens the store page titled
        // with its name, and one with only a page opens that plain page.
        await OnUi(() => Application.Current.SendOnAppLinkRequestReceived(new Uri($"https://app.link/open?page={Uri.EscapeDataString(Shop + "/shop3/item?id=7")}&storeid=3&storename=Shop%20Three&storelink={Uri.EscapeDataString(Shop + "/shop3/")}")));
        await UntilUrl(Shop + "/shop3/item?id=7");
        await UntilScreen("label  Shop Three");
        await OnUi(() => Application.Current.SendOnAppLinkRequestReceived(new Uri($"https://app.link/open?page={Uri.EscapeDataString(Site + "/mypage")}")));
        await UntilUrl(Site + "/mypage");

        await OnUi(() => ((App)Application.Current).NavigateToDeepLink("haitaomi://open/localhost"));
        Assert.Equal("https://localhost", Vm.CurrentURL.Url);
        await Home();
    }

    [Fact]
    public void Job11_push_is_initialised_after_consent_and_follows_the_member()
    {
        // No action is taken here: the test reads the state earlier tests left, with push set up
        // after consent and both the alias and the single tag equal to the current member id.
        Assert.True(JPushInterface.Initialized);
        Assert.True(JPushInterface.Resumed);
        Assert.Equal(Vm.HTMberId, JPushInterface.Alias);
        Assert.Equal([Vm.HTMberId], JPushInterface.Tags);
    }

    [Fact]
    public async Task Job12_an_alipay_link_never_loads_and_the_payment_status_is_toasted()
    {
        await Links();
        // The app never loads the alipay link. It prints a pay call for the cashier URL and toasts
        // the payment status, and the web view stays on /links.
        await Click("#alipay");
        var output = await UntilOutput("[toast] 支付已取消");
        Assert.Contains("[alipay] pay https://mclient.alipay.com/cashier/mobilepay.htm", output);
        Assert.Equal(Site + "/links", await Url());
    }

    [Fact]
    public async Task Job13_a_store_page_still_loading_after_9_s_runs_the_timeout_checks_and_address_scripts()
    {
        await OpenStorePage("1", "/amazon/", "#product", "/amazon/dp/B0001");
        await Click("#slow");
        // #slow opens a page that keeps loading. The test waits for that URL with the loading flag
        // on, then up to 12 s for the flag to clear while document.readyState is still loading.
        // This shows the 9 s timeout cleared it, not the end of the load. The page's glow-ingress
        // text must then read Deliver to 19720.
        await AppFixture.Until(async () => await Url() == Shop + "/amazon/dp/B0002?slow=1" && Vm.IsLoading);
        await AppFixture.Until(() => Task.FromResult(!Vm.IsLoading), 12000);
        Assert.Equal("loading", await Js("document.readyState"));
        await AppFixture.Until(async () => await Js("document.getElementById('glow-ingress').innerText") == "Deliver to 19720");
        Assert.Contains("button 加入购物车", await Screen());
    }

    [Fact]
    public async Task Job14_back_closes_the_panels_steps_back_and_asks_for_a_second_press()
    {
        await OpenStorePage("2", "/shop2/", "#p1", "/shop2/product/1");
        await UntilScreen("button 分享");
        await Tap("分享");
        await UntilScreen("button 复制链接");
        // One back press with the share panel open must close both the panel and the bottom
        // actions. It must also toast the second-press prompt and step the web view back to the
        // store list.
        Assert.True(await App.Phone.BackAsync());
        var screen = await Screen();
        Assert.DoesNotContain("复制链接", screen);
        Assert.DoesNotContain("加入购物车", screen);
        await UntilOutput("[toast] 再按一次退出应用");
        await UntilUrl(Shop + "/shop2/");
        await Task.Delay(900);
    }

    [Fact]
    public async Task Job15_the_manual_cart_panel_minimises_comes_back_and_closes()
    {
        // Product 5 opens the manual cart panel, a second web view on the site's cart_manual page.
        // Minimising leaves a floating label that brings the panel back when tapped.
        await OpenStorePage("2", "/shop2/", "#p5", "/shop2/product/5");
        await UntilScreen("button 加入购物车");
        await Tap("加入购物车");
        await UntilScreen($"web    CartManualHTWebView {Site}/cart_manual?url=");
        await Tap("minimize.png");
        await AppFixture.Until(async () => !(await Screen()).Contains("CartManualHTWebView"));
        Assert.Contains("label  手动加购", await Screen());
        await Tap("手动加购");
        await UntilScreen("CartManualHTWebView");

        // The panel's web view is taken from the page tree. With saved_cookies set to member 777's
        // session, the login-check message must put both cookies into that web view. The saved
        // value is then restored so later tests keep member 1001's cookies.
        var cart = AndroidPlatform.Descendants(Page).OfType<CartManualHTWebView>().Single();
        var saved = Preferences.Get("saved_cookies", "");
        Preferences.Set("saved_cookies", "htMberId=777; sId=S777");
        await OnUi(() => WeakReferenceMessenger.Default.Send(new CheckManualCartWebViewLogin("")));
        await AppFixture.Until(async () => (await OnUi(() => cart.EvaluateJavaScriptAsync("document.cookie"))).Contains("htMberId=777"));
        Assert.Contains("sId=S777", await OnUi(() => cart.EvaluateJavaScriptAsync("document.cookie")));
        Preferences.Set("saved_cookies", saved);

        // Closing removes both the panel and its floating label.
        await Tap("close.png");
        var screen = await Screen();
        Assert.DoesNotContain("CartManualHTWebView", screen);
        Assert.DoesNotContain("手动加购", screen);
    }

    [Fact]
    public async Task Job18_page_dialogs_show_the_apps_dialog_and_the_page_gets_the_tapped_button_and_the_app_version()
    {
        await Links();
        // A page confirm shows the app's dialog with 确定 and 取消, and the page then reports which
        // one was tapped. An alert shows only 确定, and #version writes app version 1.0.0 into the
        // page.
        await Click("#jsconfirm");
        Assert.Contains("dialog 确定删除吗？\n  button 确定\n  button 取消\n", await UntilScreen("dialog"));
        await Tap("取消");
        Assert.DoesNotContain("dialog", await UntilScreen("\"已取消\""));
        await Click("#jsconfirm");
        await Tap("确定");
        await UntilScreen("\"已确定\"");
        await Click("#jsalert");
        var screen = await UntilScreen("dialog");
        Assert.Contains("dialog 已提示\n  button 确定\n", screen);
        Assert.DoesNotContain("button 取消", screen);
        await Tap("确定");
        await UntilScreen("\"已关闭\"");
        await Click("#version");
        await UntilScreen("\"版本 1.0.0\"");
    }
}
